namespace SysFrame
{
    /// <summary>
    /// 服务协议版本: version1 servers use the ConfigInfo layout of the plugin configs, version2
    /// and version3 the ConfigInfo_1_0 layout.
    /// </summary>
    public enum emServerProtocolVersion
    {
        error,
        version1,
        version2,
        version3
    }

    public class ServerProtocolVersion
    {
        public emServerProtocolVersion enumVersion = emServerProtocolVersion.error;
    }
}
