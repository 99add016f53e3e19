/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://syncdata.example/")]
public enum EnumCompressionType {
    GZIP,
    Base64,
    SevenZIP,
}
