// Stand-in for the maker's platform library Ixlelin.Framework (its services), written from its callers in this program.
// Each service reads its platform table (see src/Data/IXLELIN.sql) through Trans or DbName.
// XLiveManagement stands in for the product's sign-in service: it only looks a live block up in table ZZLIVE.
using System;
using System.Collections.Generic;
using System.Data;
using Dot.StreamObject;
using Ixlelin.Framework.UI;

namespace Ixlelin.Framework
{
	// the defaults set for the columns of a UI program (table ZZDEFAULT)
	public class ZZDefault
	{
		private string _UID_CODE = "";
		private string _ZZLiveBlock = "";
		private string _ZZLOGON_ID = "";
		private StreamContext _Trans;
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }

		public string getDefault(string cColumn, string cValue)
		{
			List<VContexts> objRows = _Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", _UID_CODE, cColumn);
			return objRows.Count > 0 ? objRows[0].getValue("DEFAULT_VALUE") : cValue;
		}
		public int getDefault(string cColumn, int iValue) { return int.Parse(getDefault(cColumn, iValue.ToString())); }
		public bool getDefault(string cColumn, bool bValue) { return new Util.XConvert().ToBoolean(getDefault(cColumn, bValue.ToString())); }
	}

	// the rights of a user on a UI program: ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE (table ZZDOCSRIGHT)
	public class ZZDocsPermission
	{
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }

		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight)
		{
			return _Trans.Rows("SELECT RIGHT_CODE FROM ZZDOCSRIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRight).Count > 0;
		}
	}

	// the security codes a user's data profile for a table restricts the rows to (table ZZDATAPROFILE); none: no restriction
	public class ZZDataPermission
	{
		private string _ZZLiveBlock = "";
		private string _TABLE_NAME = "";
		private string _ZZLOGON_ID = "";
		private StreamContext _Trans;
		private VContexts _ACCESS_AUTH = new VContexts();
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public string TABLE_NAME { get { return _TABLE_NAME; } set { _TABLE_NAME = value; } }
		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public VContexts ACCESS_AUTH { get { return _ACCESS_AUTH; } }

		public void DataAccessRight()
		{
			List<VContexts> objRows = _Trans.Rows("SELECT * FROM ZZDATAPROFILE WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", _ZZLOGON_ID, _TABLE_NAME);
			_ACCESS_AUTH = objRows.Count > 0 ? objRows[0] : new VContexts();
		}

		public void AccessCondition(Condition objCondition)
		{
			for(int i = 1; i <= 6; i++)
			{
				string cCode = _ACCESS_AUTH.getValue("SECURITY_CODE" + i);
				if(cCode != "") { objCondition.Equals("ZSECURITY_CODE" + i, cCode); }
			}
		}
		public void UpdateCondition(Condition objCondition) { AccessCondition(objCondition); }
		public void DeleteCondition(Condition objCondition) { AccessCondition(objCondition); }
	}

	// YES/NO settings: the user's value, else the global one (LOGON_ID ''), else the default (table ZZSETTING)
	public class ZZSetting
	{
		private string _ZZLOGON_ID = "";
		private StreamContext _Trans;
		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }

		public bool getBoolean(string cName, string cDefault)
		{
			List<VContexts> objRows = _Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0 AND LOGON_ID IN (@p1, '') ORDER BY LOGON_ID DESC", cName, _ZZLOGON_ID);
			return (objRows.Count > 0 ? objRows[0].getValue("SETTING_VALUE") : cDefault).ToUpper() == "YES";
		}
	}

	// loads a query definition (table ZZSQL) into oZZQLite
	public class ZZSQLStatement
	{
		private string _UID_CODE = "";
		private string _ZZLiveBlock = "";
		private int _Restrict = 0;
		private StreamContext _Trans;
		private ZZQLite _oZZQLite;
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public int Restrict { get { return _Restrict; } set { _Restrict = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public ZZQLite oZZQLite { get { return _oZZQLite; } }

		public void Process(string cUSQL_CODE)
		{
			VContexts objRow = _Trans.Rows("SELECT SQL_SELECT, SQL_ORDER FROM ZZSQL WHERE USQL_CODE = @p0", cUSQL_CODE)[0];
			_oZZQLite = new ZZQLite(_Trans, objRow.getValue("SQL_SELECT"), objRow.getValue("SQL_ORDER"), _Restrict);
		}
	}

	// a query with the where clauses added to it
	public class ZZQLite
	{
		private StreamContext _Trans;
		private string _Select;
		private string _Order;
		private int _Restrict;
		private List<string> _Where = new List<string>();
		private string _SQLStatement = "";
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();

		public ZZQLite(StreamContext objTrans, string cSelect, string cOrder, int iRestrict)
		{
			_Trans = objTrans;
			_Select = cSelect;
			_Order = cOrder;
			_Restrict = iRestrict;
		}
		public string SQLStatement { get { return _SQLStatement; } }
		public List<AttributeMapping> AttributeMappings { get { return _AttributeMappings; } }

		// rows whose column contains the value; type ZZLOOKUP_ANY_COLUMN: any of the ';' listed columns; skipped when columns or value are empty
		public void AddXWhereClause(string cType, string cColumns, string cValue)
		{
			if(string.IsNullOrEmpty(cColumns) || string.IsNullOrEmpty(cValue)) { return; }
			string cLike = " LIKE '%" + cValue.Replace("'", "''") + "%'";
			List<string> cTerms = new List<string>();
			foreach(string cColumn in (cType == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns }))
			{
				if(cColumn != "") { cTerms.Add(cColumn + cLike); }
			}
			if(cTerms.Count > 0) { _Where.Add("(" + string.Join(" OR ", cTerms.ToArray()) + ")"); }
		}

		public void Make()
		{
			_SQLStatement = _Select
				+ (_Where.Count > 0 ? " WHERE " + string.Join(" AND ", _Where.ToArray()) : "")
				+ (_Order != "" ? " ORDER BY " + _Order : "")
				+ (_Restrict > 0 ? " LIMIT " + _Restrict : "");
			_AttributeMappings = new List<AttributeMapping>();
			using(IDbCommand objCommand = _Trans.Command(_SQLStatement, null))
			using(IDataReader objReader = objCommand.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
			{
				foreach(DataRow objColumn in objReader.GetSchemaTable().Rows)
				{
					AttributeMapping objMapping = new AttributeMapping();
					objMapping.Name = Convert.ToString(objColumn["ColumnName"]);
					objMapping.TableName = Convert.ToString(objColumn["BaseTableName"]);
					objMapping.ColumnName = Convert.ToString(objColumn["BaseColumnName"]);
					_AttributeMappings.Add(objMapping);
				}
			}
		}
	}

	// what the database says of a column: whether it is part of its table's key
	public class ZZCOLUMN
	{
		private StreamContext _Trans;
		private bool _PK_COLUMN_BIT = false;
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public bool PK_COLUMN_BIT { get { return _PK_COLUMN_BIT; } }

		public void getDefault(string cTable, string cColumn) { _PK_COLUMN_BIT = _Trans.KeyColumns(cTable).Contains(cColumn); }
	}

	public class ZZHDKeyLib
	{
		private StreamContext _Trans;
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
	}

	public class XOption
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
	}

	// the field dependencies of a UI program (table ZZDEPEND)
	public class XDepend
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private List<VContexts> _Depends = new List<VContexts>();
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public List<VContexts> Depends { get { return _Depends; } }

		public void Process() { _Depends = _Trans.Rows("SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", _UID_CODE); }
	}

	// the custom fields defined for a UI program (table ZZCDF)
	public class ZZCDF
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private List<VContexts> _ZZCDFS = new List<VContexts>();
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public List<VContexts> ZZCDFS { get { return _ZZCDFS; } }

		public void Process() { _ZZCDFS = _Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", _UID_CODE); }
	}

	// the captions of labels and messages (table ZZCAPTION); a label without one shows its id
	public class ZZCaptions
	{
		private string _DbName = "";
		private Dictionary<string, string> _Captions = new Dictionary<string, string>();
		public string DbName { get { return _DbName; } set { _DbName = value; } }

		public void LoadCaption()
		{
			StreamContext objTrans = new StreamContext(_DbName);
			try
			{
				foreach(VContexts objRow in objTrans.Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
				{
					_Captions[objRow.getValue("UID_CODE") + "." + objRow.getValue("LABEL_ID")] = objRow.getValue("CAPTION");
				}
			}
			finally { objTrans.Close(); }
		}

		public string Caption(string cUID_CODE, string cLabel_ID)
		{
			string cCaption;
			return _Captions.TryGetValue(cUID_CODE + "." + cLabel_ID, out cCaption) ? cCaption : cLabel_ID;
		}
	}

	// Stand-in for the product's sign-in service: a live block (table ZZLIVE) names the signed-in user and language.
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		private string _DbName = "";
		public static XLiveManagement getInstance() { return _Instance; }
		public string DbName { get { return _DbName; } set { _DbName = value; } }

		public VContexts this[string cLiveBlock]
		{
			get
			{
				StreamContext objTrans = new StreamContext(_DbName);
				try
				{
					List<VContexts> objRows = objTrans.Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE WHERE LIVE_BLOCK = @p0", cLiveBlock);
					return objRows.Count > 0 ? objRows[0] : new VContexts();
				}
				finally { objTrans.Close(); }
			}
		}
	}

	// the tabs of a UI program (table ZZTAB), held by its panels
	public class dbTab
	{
		private string _UID_CODE = "";
		private StreamContext _Trans;
		private WebPanels _Panels = new WebPanels();
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public WebPanels Panels { get { return _Panels; } }

		public void Create()
		{
			_Panels = new WebPanels();
			_Panels.Tabs = _Trans.Rows("SELECT TAB_CODE, TAB_NAME FROM ZZTAB WHERE UID_CODE = @p0 ORDER BY ORDINAL", _UID_CODE);
		}
	}

	// the toolbar of a screen from its button sets
	public class dbToolbar
	{
		private string _BTNS_CODE = "";
		private string _UID_CODE = "";
		private string _DATA_STATUS_CODE = "";
		private StreamContext _Trans;
		private WebBTNS _XWebBTNS = new WebBTNS();
		public string BTNS_CODE { get { return _BTNS_CODE; } set { _BTNS_CODE = value; } }
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public WebBTNS XWebBTNS { get { return _XWebBTNS; } }

		public void Process()
		{
			ZZBTNS objZZBTNS = new ZZBTNS();
			objZZBTNS.BTNS_CODE = _BTNS_CODE;
			objZZBTNS.UID_CODE = _UID_CODE;
			objZZBTNS.DATA_STATUS_CODE = _DATA_STATUS_CODE;
			objZZBTNS.Trans = _Trans;
			objZZBTNS.Process();
			_XWebBTNS = new WebBTNS();
			_XWebBTNS.BTNS = objZZBTNS.BTNS;
		}
	}

	// the buttons of the ';' listed button sets (table ZZBTN); BTNS is null when they hold none
	public class ZZBTNS
	{
		private string _BTNS_CODE = "";
		private string _UID_CODE = "";
		private string _BTN_CLASS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private string _DATA_STATUS_CODE = "";
		private StreamContext _Trans;
		private List<VContexts> _BTNS;
		public string BTNS_CODE { get { return _BTNS_CODE; } set { _BTNS_CODE = value; } }
		public string UID_CODE { get { return _UID_CODE; } set { _UID_CODE = value; } }
		public string BTN_CLASS_CODE { get { return _BTN_CLASS_CODE; } set { _BTN_CLASS_CODE = value; } }
		public string VIEW_STAGEU_CODE { get { return _VIEW_STAGEU_CODE; } set { _VIEW_STAGEU_CODE = value; } }
		public string DATA_STATUS_CODE { get { return _DATA_STATUS_CODE; } set { _DATA_STATUS_CODE = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public List<VContexts> BTNS { get { return _BTNS; } }

		public void Process()
		{
			List<VContexts> objButtons = new List<VContexts>();
			foreach(string cCode in _BTNS_CODE.Split(';'))
			{
				if(cCode != "") { objButtons.AddRange(_Trans.Rows("SELECT * FROM ZZBTN WHERE BTNS_CODE = @p0 ORDER BY ORDINAL", cCode)); }
			}
			_BTNS = objButtons.Count > 0 ? objButtons : null;
		}
	}
}
