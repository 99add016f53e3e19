using System.CodeDom.Compiler;
using System.ComponentModel;

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ApplicationDesenregistreWithSecurityCompletedEventHandler(object sender, ApplicationDesenregistreWithSecurityCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ApplicationIsCompatibleCompletedEventHandler(object sender, ApplicationIsCompatibleCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void AutoExportVM3CompletedEventHandler(object sender, AutoExportVM3CompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void AutoExportVM3ToOneApplicationCompletedEventHandler(object sender, AutoExportVM3ToOneApplicationCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ChangeApplicationSynchroVersionCompletedEventHandler(object sender, ChangeApplicationSynchroVersionCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetFichierBinAzureCompletedEventHandler(object sender, GetFichierBinAzureCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetFichierBinV2CompletedEventHandler(object sender, GetFichierBinV2CompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetMd5OnAzureCompletedEventHandler(object sender, GetMd5OnAzureCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetMd5V2CompletedEventHandler(object sender, GetMd5V2CompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetNbApplicationMaxCompletedEventHandler(object sender, GetNbApplicationMaxCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetNbApplicationUsedCompletedEventHandler(object sender, GetNbApplicationUsedCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetNbLocalMessageToSendCompletedEventHandler(object sender, GetNbLocalMessageToSendCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void GetRemotePostesCompletedEventHandler(object sender, GetRemotePostesCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void LOCK_GetLockForOneDestCompletedEventHandler(object sender, LOCK_GetLockForOneDestCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void ReinitCacheCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void SendBinaireWithMd5V2CompletedEventHandler(object sender, SendBinaireWithMd5V2CompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void UpdateApplicationDateLastAccessCompletedEventHandler(object sender, AsyncCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void UpdateMessagePosteCompletedEventHandler(object sender, UpdateMessagePosteCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.3038")]
public delegate void VM3_UploadInitialExportBinariesCompletedEventHandler(object sender, VM3_UploadInitialExportBinariesCompletedEventArgs e);
