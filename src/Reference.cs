using System.CodeDom.Compiler;
using System.Web.Services;
using System;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void GetApplicationsCompletedEventHandler(object sender, GetApplicationsCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void GetFichierBinCompletedEventHandler(object sender, GetFichierBinCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void GetFichierBinSavedCompletedEventHandler(object sender, GetFichierBinSavedCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ApplicationsSontCollaboratifsCompletedEventHandler(object sender, ApplicationsSontCollaboratifsCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ApplicationEstEnregistreCompletedEventHandler(object sender, ApplicationEstEnregistreCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void AllApplicationToLicenceCompletedEventHandler(object sender, AllApplicationToLicenceCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ApplicationDesenregistreCompletedEventHandler(object sender, ApplicationDesenregistreCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void EstEnModeTestCompletedEventHandler(object sender, EstEnModeTestCompletedEventArgs e);

/// <remarks/>
[GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
public delegate void ApplicationEnregistreCompletedEventHandler(object sender, ApplicationEnregistreCompletedEventArgs e);
