using System;

namespace MimeDor
{
    /// <summary>
    /// 服务的类型
    /// </summary>
    public enum PackageServiceModel
    {
        /// <summary>
        /// The numeric values are fixed; the names are what goes into XML, so renaming breaks
        /// stored data.
        /// </summary>
        Dll = 1,//进程内
        DCom = 2,
        Remoting = 3,
        WebSerive = 4,
        NetComServer = 5 //进程外
    }
    /// <summary>
    /// 服务系统的类型列表
    /// </summary>
    public enum SysHisType
    {
        OutHospital = 1,//门诊
        InHospital = 2,//住院
        Medicine = 3,//药房
        Emergency = 4,//急诊
        Pathology = 5,//病理
        HealthCheck = 6,//体检

    }
    /// <summary>
    /// 数据对象的类型列表
    /// </summary>
    public enum SOAObjectType
    {
        /// <summary>
        /// Stored in XML by name, so a rename breaks reading of existing nodes.
        /// </summary>
        Entity = 1,//实体对象
        Func = 2,//功能对象
        PublicFunc = 3,//公共函数
    }
}
