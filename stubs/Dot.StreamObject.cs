// Stand-in for the maker's platform library Dot.StreamObject (its ORM), written from its callers in this program.
// It keeps the data in SQLite through Mono.Data.Sqlite, which stands in for the product's database server.
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	public class EntityObject
	{
		private bool _Verified = false;
		public bool Verified { get { return _Verified; } set { _Verified = value; } }
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping: Attribute
	{
		private string _Name = "";
		private string _TableName = "";
		private string _ColumnName = "";
		public string Name { get { return _Name; } set { _Name = value; } }
		public string TableName { get { return _TableName; } set { _TableName = value; } }
		public string ColumnName { get { return _ColumnName; } set { _ColumnName = value; } }
	}

	public class LogisticException: Exception
	{
		private string _Name;
		private string _Logistic;
		private string _Refx;
		public LogisticException(string cName, string cLogistic, string cRefx): base(cName + ": " + cLogistic + " " + cRefx)
		{
			_Name = cName;
			_Logistic = cLogistic;
			_Refx = cRefx;
		}
		public string Name { get { return _Name; } }
		public string Logistic { get { return _Logistic; } }
		public string Refx { get { return _Refx; } }
	}

	public class Util
	{
		public static bool IsNullOrEmpty(string cValue) { return cValue == null || cValue.Trim() == ""; }
		public static bool IsNullOrEmpty(int iValue) { return iValue == 0; }
	}

	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;
		public static void Debug(string cFile, string cText) { if(IXLELIN_DEBUG_LOG) { Console.Error.WriteLine(DateTime.Now + " DEBUG " + cFile + " " + cText); } }
		public static void Error(string cFile, string cText) { Console.Error.WriteLine(DateTime.Now + " ERROR " + cFile + " " + cText); }
		public static void Error(string cFile, Exception objException) { Error(cFile, objException.ToString()); }
	}

	// Name/value pairs of one context: a row, a profile, a live block; "" for a name it does not hold.
	public class VContexts
	{
		private Dictionary<string, string> _Values = new Dictionary<string, string>();
		public string this[string cName] { get { return getValue(cName); } set { _Values[cName] = value; } }
		public int Count { get { return _Values.Count; } }
		public ICollection<string> Keys { get { return _Values.Keys; } }
		public string getValue(string cName) { string cValue; return _Values.TryGetValue(cName, out cValue) && cValue != null ? cValue : ""; }
		public int getInteger(string cName) { int iValue; int.TryParse(getValue(cName), out iValue); return iValue; }
		public bool getBoolean(string cName) { string cValue = getValue(cName).ToUpper(); return cValue == "1" || cValue == "TRUE" || cValue == "YES" || cValue == "Y"; }
	}

	public class Condition
	{
		private List<string> _Terms = new List<string>();
		private List<object> _Values = new List<object>();
		private List<Condition> _Groups = new List<Condition>();

		public void Equals(string cColumn, string cValue) { Term(cColumn, "=", cValue); }
		public void GreaterThan(string cColumn, string cValue) { Term(cColumn, ">", cValue); }
		public void LessThan(string cColumn, string cValue) { Term(cColumn, "<", cValue); }
		// column contains text; skipped when the column is empty
		public void Expression(string cColumn, string cText) { if(cColumn != "") { Term(cColumn, "LIKE", "%" + cText + "%"); } }
		// a group: the groups of a condition are OR-ed with each other and AND-ed with its own terms
		public Condition NewCondition() { Condition objGroup = new Condition(); _Groups.Add(objGroup); return objGroup; }

		private void Term(string cColumn, string cOperator, object objValue) { _Terms.Add(cColumn + " " + cOperator + " "); _Values.Add(objValue); }

		internal string Make(List<object> objValues)
		{
			List<string> cParts = new List<string>();
			for(int i = 0; i < _Terms.Count; i++)
			{
				cParts.Add(_Terms[i] + "@p" + objValues.Count);
				objValues.Add(_Values[i]);
			}
			List<string> cGroups = new List<string>();
			foreach(Condition objGroup in _Groups)
			{
				string cGroup = objGroup.Make(objValues);
				if(cGroup != "") { cGroups.Add("(" + cGroup + ")"); }
			}
			if(cGroups.Count > 0) { cParts.Add("(" + string.Join(" OR ", cGroups.ToArray()) + ")"); }
			return string.Join(" AND ", cParts.ToArray());
		}
	}

	public class CriteriaRetrieve
	{
		private Type _EntityType;
		private int _Top = 0;
		private Condition _Condition = new Condition();
		private List<string> _OrderBy = new List<string>();

		public CriteriaRetrieve(Type objEntityType) { _EntityType = objEntityType; }
		public Type EntityType { get { return _EntityType; } }
		// 0 = no limit
		public int Top { get { return _Top; } set { _Top = value; } }
		public Condition NewCondition() { _Condition = new Condition(); return _Condition; }
		public void OrderBy(string cColumn, bool bAscending) { _OrderBy.Add(cColumn + (bAscending ? " ASC" : " DESC")); }

		internal string Make(string cSelect, List<object> objValues)
		{
			string cWhere = _Condition.Make(objValues);
			return cSelect + (cWhere != "" ? " WHERE " + cWhere : "")
				+ (_OrderBy.Count > 0 ? " ORDER BY " + string.Join(", ", _OrderBy.ToArray()) : "")
				+ (_Top > 0 ? " LIMIT " + _Top : "");
		}
	}

	public class StreamContext
	{
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		private bool _Writeable = false;

		public StreamContext(string cDbName) { _Connection = new SqliteConnection("Data Source=" + cDbName); }
		// a writeable context runs its work in a transaction, from its first command to Commit or RollBack
		public bool Writeable { get { return _Writeable; } set { _Writeable = value; } }

		internal SqliteCommand Command(string cSql, List<object> objValues)
		{
			if(_Connection.State != ConnectionState.Open)
			{
				_Connection.Open();
				using(SqliteCommand objPragma = _Connection.CreateCommand())
				{
					objPragma.CommandText = "PRAGMA busy_timeout = 10000";
					objPragma.ExecuteNonQuery();
				}
			}
			if(_Writeable && _Transaction == null) { _Transaction = _Connection.BeginTransaction(); }
			SqliteCommand objCommand = _Connection.CreateCommand();
			objCommand.CommandText = cSql;
			objCommand.Transaction = _Transaction;
			for(int i = 0; objValues != null && i < objValues.Count; i++)
			{
				objCommand.Parameters.Add(new SqliteParameter("@p" + i, objValues[i]));
			}
			return objCommand;
		}

		// the rows of a query as name/value contexts
		internal List<VContexts> Rows(string cSql, params object[] objValues)
		{
			List<VContexts> objRows = new List<VContexts>();
			using(SqliteCommand objCommand = Command(cSql, new List<object>(objValues)))
			using(IDataReader objReader = objCommand.ExecuteReader())
			{
				while(objReader.Read())
				{
					VContexts objRow = new VContexts();
					for(int i = 0; i < objReader.FieldCount; i++) { objRow[objReader.GetName(i)] = Convert.ToString(objReader.GetValue(i)); }
					objRows.Add(objRow);
				}
			}
			return objRows;
		}

		internal List<string> KeyColumns(string cTable)
		{
			List<string> cKeys = new List<string>();
			foreach(VContexts objRow in Rows("PRAGMA table_info(" + cTable + ")"))
			{
				if(objRow.getInteger("pk") > 0) { cKeys.Add(objRow.getValue("name")); }
			}
			return cKeys;
		}

		private static List<PropertyInfo> Properties(Type objType, out string cTable)
		{
			List<PropertyInfo> objProperties = new List<PropertyInfo>();
			cTable = "";
			foreach(PropertyInfo objProperty in objType.GetProperties())
			{
				AttributeMapping objMapping = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
				if(objMapping == null) { continue; }
				cTable = objMapping.TableName;
				objProperties.Add(objProperty);
			}
			return objProperties;
		}

		private static string Column(PropertyInfo objProperty)
		{
			return ((AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping))).ColumnName;
		}

		private static object ToDb(object objValue)
		{
			if(objValue is bool) { return (bool)objValue ? 1 : 0; }
			if(objValue is DateTime) { return (DateTime)objValue == DateTime.MinValue ? null : ((DateTime)objValue).ToString("yyyy-MM-dd HH:mm:ss"); }
			return objValue;
		}

		private static object FromDb(object objValue, Type objType)
		{
			if(objType == typeof(bool)) { return Convert.ToInt64(objValue) != 0; }
			if(objType == typeof(DateTime)) { return DateTime.Parse(Convert.ToString(objValue)); }
			return Convert.ChangeType(objValue, objType);
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
		{
			string cTable;
			List<PropertyInfo> objProperties = Properties(objCriteria.EntityType, out cTable);
			List<string> cColumns = objProperties.ConvertAll<string>(Column);
			List<object> objValues = new List<object>();
			string cSql = objCriteria.Make("SELECT " + string.Join(", ", cColumns.ToArray()) + " FROM " + cTable, objValues);

			List<EntityObject> objEntitys = new List<EntityObject>();
			using(SqliteCommand objCommand = Command(cSql, objValues))
			using(IDataReader objReader = objCommand.ExecuteReader())
			{
				while(objReader.Read())
				{
					EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
					Load(objEntity, objProperties, objReader);
					objEntitys.Add(objEntity);
				}
			}
			return objEntitys;
		}

		private static void Load(EntityObject objEntity, List<PropertyInfo> objProperties, IDataReader objReader)
		{
			for(int i = 0; i < objProperties.Count; i++)
			{
				if(!objReader.IsDBNull(i)) { objProperties[i].SetValue(objEntity, FromDb(objReader.GetValue(i), objProperties[i].PropertyType), null); }
			}
			objEntity.Verified = true;
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T: EntityObject
		{
			return RetrieveEntitys(objCriteria).ConvertAll<T>(delegate(EntityObject objEntity) { return (T)objEntity; });
		}

		// the first entity the criteria finds, or null
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			objCriteria.Top = 1;
			List<EntityObject> objEntitys = RetrieveEntitys(objCriteria);
			return objEntitys.Count > 0 ? objEntitys[0] : null;
		}

		// loads the entity by the key values it holds; Verified tells whether it was found
		public void RetrieveEntity(EntityObject objEntity)
		{
			string cTable;
			List<PropertyInfo> objProperties = Properties(objEntity.GetType(), out cTable);
			List<object> objValues = new List<object>();
			string cSql = "SELECT " + string.Join(", ", objProperties.ConvertAll<string>(Column).ToArray()) + " FROM " + cTable + KeyWhere(objEntity, objProperties, cTable, objValues);
			using(SqliteCommand objCommand = Command(cSql, objValues))
			using(IDataReader objReader = objCommand.ExecuteReader())
			{
				if(objReader.Read()) { Load(objEntity, objProperties, objReader); }
			}
		}

		private string KeyWhere(EntityObject objEntity, List<PropertyInfo> objProperties, string cTable, List<object> objValues)
		{
			List<string> cKeys = KeyColumns(cTable);
			List<string> cTerms = new List<string>();
			foreach(PropertyInfo objProperty in objProperties)
			{
				if(!cKeys.Contains(Column(objProperty))) { continue; }
				cTerms.Add(Column(objProperty) + " = @p" + objValues.Count);
				objValues.Add(ToDb(objProperty.GetValue(objEntity, null)));
			}
			return " WHERE " + string.Join(" AND ", cTerms.ToArray());
		}

		// inserts a new entity, updates one that was loaded, by its key
		public void SaveChanges(EntityObject objEntity)
		{
			string cTable;
			List<PropertyInfo> objProperties = Properties(objEntity.GetType(), out cTable);
			List<object> objValues = new List<object>();
			List<string> cColumns = new List<string>();
			foreach(PropertyInfo objProperty in objProperties)
			{
				cColumns.Add(Column(objProperty) + (objEntity.Verified ? " = @p" + objValues.Count : ""));
				objValues.Add(ToDb(objProperty.GetValue(objEntity, null)));
			}
			string cSql;
			if(objEntity.Verified)
			{
				cSql = "UPDATE " + cTable + " SET " + string.Join(", ", cColumns.ToArray()) + KeyWhere(objEntity, objProperties, cTable, objValues);
			}
			else
			{
				List<string> cParameters = new List<string>();
				for(int i = 0; i < objValues.Count; i++) { cParameters.Add("@p" + i); }
				cSql = "INSERT INTO " + cTable + " (" + string.Join(", ", cColumns.ToArray()) + ") VALUES (" + string.Join(", ", cParameters.ToArray()) + ")";
			}
			using(SqliteCommand objCommand = Command(cSql, objValues)) { objCommand.ExecuteNonQuery(); }
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			string cTable;
			List<PropertyInfo> objProperties = Properties(objEntity.GetType(), out cTable);
			List<object> objValues = new List<object>();
			using(SqliteCommand objCommand = Command("DELETE FROM " + cTable + KeyWhere(objEntity, objProperties, cTable, objValues), objValues)) { objCommand.ExecuteNonQuery(); }
		}

		public void Commit()
		{
			if(_Transaction != null) { _Transaction.Commit(); _Transaction = null; }
		}

		public void RollBack()
		{
			if(_Transaction != null) { _Transaction.Rollback(); _Transaction = null; }
		}

		public void Close()
		{
			RollBack();
			_Connection.Close();
		}
	}

	public class QueryRows
	{
		private StreamContext _Trans;
		private IDbCommand _Command;
		private IDataReader _Reader;
		private string _CommandText = "";
		private int _Top = 0;
		private int _Count = 0;
		private bool _EOF = true;

		public QueryRows(StreamContext objTrans) { _Trans = objTrans; }
		public string CommandText { get { return _CommandText; } set { _CommandText = value; } }
		// the most rows read; 0 = all
		public int Top { get { return _Top; } set { _Top = value; } }
		public bool EOF { get { return _EOF; } }
		public object this[int iIndex] { get { object objValue = _Reader.GetValue(iIndex); return objValue is DBNull ? "" : objValue; } }

		public void Open()
		{
			_Command = _Trans.Command(_CommandText, null);
			_Reader = _Command.ExecuteReader();
			_Count = 0;
			_EOF = !_Reader.Read();
		}

		public void MoveNext()
		{
			_Count++;
			_EOF = (_Top > 0 && _Count >= _Top) || !_Reader.Read();
		}

		public void Close()
		{
			if(_Reader != null) { _Reader.Close(); _Command.Dispose(); }
		}
	}

	// rows of a query for a list: declared columns, then rows with their PK data
	public class Wxf
	{
		private List<AttributeMapping> _Columns = new List<AttributeMapping>();
		private List<VContexts> _Rows = new List<VContexts>();
		private VContexts _Row = new VContexts();

		public List<AttributeMapping> Columns { get { return _Columns; } }
		public List<VContexts> Rows { get { return _Rows; } }
		public void XDeclareStart() { _Columns = new List<AttributeMapping>(); _Rows = new List<VContexts>(); }
		public void XDeclare(AttributeMapping objMapping) { _Columns.Add(objMapping); }
		public void XDeclareFinal() { }
		public void AddNew() { _Row = new VContexts(); }
		public object this[string cName] { get { return _Row[cName]; } set { _Row[cName] = Convert.ToString(value); } }
		public string PK_DATA { get { return _Row["PK_DATA"]; } set { _Row["PK_DATA"] = value; } }
		public void Update() { _Rows.Add(_Row); }
	}
}
