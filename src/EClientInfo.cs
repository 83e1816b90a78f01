/*
 * Holds one client record as public string fields: user and timestamp identity, program version,
 * runtime environment, and machine hardware and OS statistics. Every field starts as an empty
 * string, so a new instance has no null fields until a caller assigns one.
 */
namespace SysFrame
{
    /// <summary>
    /// The class has only fields, with no constructor, methods or checks. The not-empty rules and
    /// C(n) lengths in the column notes are not checked here, so callers must apply them.
    /// </summary>
    public class EClientInfo
    {
        //No,类型,名称,中文含义,约束条件,描述,记录0库,记录1库
        //0,N,time_id,流水号,不能为空,时间毫秒,是,是
        //1,C(32),user_id,用户名,不能为空,,是,是
        public string time_id = "";
        /// <summary>
        /// Like time_id, this starts as "". The code does not check the not-empty rule from the
        /// notes.
        /// </summary>
        public string user_id = "";
        //2,C(10),clientversion,电脑端程序版本号,不能为空,"1.0.0.0 
        //环境版本号 第四位: 0正式 1测试,电脑端或手机端或WEB用户各不相同",是,是
        //3,C(1),environment,运行环境,不能为空,"1：集成测试环境、
        //2：正式运行环境,0：未知环境",是,是
        //4,C(10),clientcontractversion,"电脑端程序
        //版本号",不能为空,"与clientversion相同",是,是
        public string clientversion = "";
        /// <summary>
        /// Numeric codes such as 1, 2 or 0 are kept as strings, so comparisons must use string
        /// values like "1".
        /// </summary>
        public string environment = "";
        /// <summary>
        /// Nothing here copies clientversion into this field, so callers must set it separately.
        /// </summary>
        public string clientcontractversion = "";
        //5,C(1),identity,身份属性,不能为空,"1：终端发送的用户请求
        //2：服务器接收的终端用户请求,0：未知身份",是,是
        public string identity = "";
        //6,C(32),macadress,"CPU唯一标识,
        //或MAC地址",不能为空,,是,是
        public string macadress = "";
        //7,C(15),ip,客户端IP地址,可以为空,"移动终端为设备ID
        //",是,是
        public string ip = "";

        /// <summary>
        /// This field has no entry in the numbered column list, which goes from 7 to 8 around it.
        /// </summary>
        public string sname = "";
        //8,C(128),oscaption,操作系统版本标题,可以为空,,是,是
        public string oscaption = "";
        //9,C(32),osversion,操作系统版本代码,可以为空,"WindowsNT4.0 
        //WindowsNT5.0
        //WindowsNT5.5
        //WindowsNT6.1",是,是
        public string osversion = "";
        //10,C(10),osarchitecture,操作系统版本号,可以为空,"x32,x64",是,是
        public string osarchitecture = "";
        //11,C(32),osversionnumber,操作系统版本号,可以为空,,是,是
        public string osversionnumber = "";
        //12,C(32),cpuname,CPU名称,可以为空,,是,是
        public string cpuname = "";
        //13,C(32),memorysize,总物理内存,可以为空,"单位为M
        //32位系统3456K
        //64位系统22147M",是,是
        public string memorysize = "";
        //14,C(32),disksize,磁盘空间,可以为空,,是,是
        public string disksize = "";
        //15,C(32),cpuavailablerate,CPU使用率,可以为空,,是,是
        public string cpuavailablerate = "";
        //16,C(32),memoryavailablesize,可使用内存,可以为空,,是,是
        public string memoryavailablesize = "";
        //17,C(32),diskavailablesize,可用磁盘空间,可以为空,,是,是
        public string diskavailablesize = "";
        //18,C(32),setuppath,程序安装目录,可以为空,,是,是
        public string setuppath = "";
        //19,C(32),setupdiskremainsize,程序安装磁盘剩余空间,可以为空,,是,是
        public string setupdiskremainsize = "";
        //20,C(256),frameworkversion,.NetFramework完整安装版本号,可以为空,,是,是
        public string frameworkversion = "";
        //21,C(10),frameworkrunstatus,.NetFramework运行状态,可以为空,,是,是
        public string frameworkrunstatus = "";
        //22,C(10240),content,内容,可以为空,,是,是
        public string content = "";
    }
}
