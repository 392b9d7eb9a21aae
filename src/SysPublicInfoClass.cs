namespace MimeDor
{
	/// <summary>
	/// Groups per-session information. The user is fixed at construction. The other parts are null
	/// until assigned.
	/// </summary>
	public class SysPublicInfoClass
	{
		private UserInfoClass userInfo;
		private MedicineInfoClass medicineInfo;
		private CureInfoClass cureInfo;
		private ChargeInfoClass chargeInfo;
		private ManagerInfoClass managerInfo;

		public SysPublicInfoClass(UserInfoClass user1)
		{
			// user1 is stored as given, so UserInfo returns whatever was passed, null included.
			userInfo = user1;
		}

		/// <summary>
		/// 用户信息
		/// </summary>
		public UserInfoClass UserInfo   
		{ 
			get {return userInfo;}
		}

		/// <summary>
		/// 药房信息
		/// </summary>
		public MedicineInfoClass MedicineInfo 
		{ 
			get {return medicineInfo;}
			set {medicineInfo = value;}
		}

		/// <summary>
		/// 治疗室信息
		/// </summary>
		public CureInfoClass CureInfo 
		{ 
			get {return cureInfo;}
			set {cureInfo = value;}
		}

		/// <summary>
		/// 收费室信息
		/// </summary>
		public ChargeInfoClass ChargeInfo 
		{ 
			get {return chargeInfo;}
			set {chargeInfo = value;}
		}

		/// <summary>
		/// 病案室信息
		/// </summary>
		public ManagerInfoClass ManagerInfo 
		{ 
			get {return managerInfo;}
			set {managerInfo = value;}
		}
	}

	public class UserInfoClass
	{
		public string userName;          //用户姓名
		public string userId;            //药剂师Id或护士Id
		public string userIdOnly;        //药剂师Id或护士Id唯一码
		public string DeptId;            //药师、护士所处科室号
		public string DeptName;          //药师、护士所处科室名
		public string WardId;            //护士所处病区号
		public string WardName;          //护士所处病区名
		public SysHisType SysType;                       // 使用系统

	}

	/// <summary>
	/// 收费室信息类
	/// </summary>
	public class ChargeInfoClass
	{
	}

	/// <summary>
	/// 治疗室信息
	/// </summary>
	public class CureInfoClass
	{
	}

	/// <summary>
	/// 药房信息
	/// </summary>
	public class MedicineInfoClass
	{
	}

	/// <summary>
	/// 病案室信息
	/// </summary>
	public class ManagerInfoClass
	{
	}
}
