/*
 * Holds one row of table ZNTHEMEM as a plain data object for the mapping layer: each public
 * property reads and writes its own private field and carries an AttributeMapping naming the table
 * and one column, spelled like the property. There is no logic or validation here, and every field
 * starts at a non-null default (an empty string, 0, false or DateTime.MinValue), so an instance
 * can be read before anything is assigned.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// Deriving from EntityObject lets this type go to calls that take an EntityObject. Its columns
	/// are known only through the attributes below, so a new column needs both a field and a
	/// property carrying a matching AttributeMapping.
	/// </summary>
	public class ZNTHEMEMEntity: EntityObject
	{
		private string _THEME_CODE = "";
		private string _UID_CODE = "";
		private string _TABLE_NAME = "";
		private string _COLUMN_NAME = "";
		/// <summary>
		/// ORDINAL and the COLUMN_ integers default to 0, which cannot be told apart from a stored
		/// 0.
		/// </summary>
		private int _ORDINAL = 0;
		private bool _COLUMN_NROW = false;
		private int _COLUMN_W = 0;
		private int _COLUMN_H = 0;
		private int _COLUMN_COLS = 0;
		private int _COLUMN_ROWS = 0;
		/// <summary>
		/// A date that has not been assigned keeps DateTime.MinValue, and nothing in this class
		/// converts it.
		/// </summary>
		private DateTime _ZADD_DATE = DateTime.MinValue;
		private string _ZADD_USER = "";
		private DateTime _ZCHG_DATE = DateTime.MinValue;
		private string _ZCHG_USER = "";
		private string _ZSECURITY_CODE1 = "";
		private string _ZSECURITY_CODE2 = "";
		private string _ZSECURITY_CODE3 = "";
		private string _ZSECURITY_CODE4 = "";
		private string _ZSECURITY_CODE5 = "";
		private string _ZSECURITY_CODE6 = "";
		private int _ZSECURITY_RIGHT = 0;

		/// <summary>
		/// The column comes from ColumnName, not from the property name, and every attribute in
		/// this class repeats the table ZNTHEMEM. To rename a column, change ColumnName here; the
		/// property name may stay as it is.
		/// </summary>
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "THEME_CODE")]
		public string THEME_CODE
		{
			get{return _THEME_CODE;}
			// Setters keep any value as given, null included; nothing here trims or checks it.
			set{_THEME_CODE = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "UID_CODE")]
		public string UID_CODE
		{
			get{return _UID_CODE;}
			set{_UID_CODE = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "TABLE_NAME")]
		public string TABLE_NAME
		{
			get{return _TABLE_NAME;}
			set{_TABLE_NAME = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "COLUMN_NAME")]
		public string COLUMN_NAME
		{
			get{return _COLUMN_NAME;}
			set{_COLUMN_NAME = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ORDINAL")]
		public int ORDINAL
		{
			get{return _ORDINAL;}
			set{_ORDINAL = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "COLUMN_NROW")]
		public bool COLUMN_NROW
		{
			get{return _COLUMN_NROW;}
			set{_COLUMN_NROW = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "COLUMN_W")]
		public int COLUMN_W
		{
			get{return _COLUMN_W;}
			set{_COLUMN_W = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "COLUMN_H")]
		public int COLUMN_H
		{
			get{return _COLUMN_H;}
			set{_COLUMN_H = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "COLUMN_COLS")]
		public int COLUMN_COLS
		{
			get{return _COLUMN_COLS;}
			set{_COLUMN_COLS = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "COLUMN_ROWS")]
		public int COLUMN_ROWS
		{
			get{return _COLUMN_ROWS;}
			set{_COLUMN_ROWS = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get{return _ZADD_DATE;}
			set{_ZADD_DATE = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZADD_USER")]
		public string ZADD_USER
		{
			get{return _ZADD_USER;}
			set{_ZADD_USER = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get{return _ZCHG_DATE;}
			set{_ZCHG_DATE = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER
		{
			get{return _ZCHG_USER;}
			set{_ZCHG_USER = value;}
		}
		/// <summary>
		/// ZSECURITY_CODE1 to ZSECURITY_CODE6 are six separate string columns, each mapped on its
		/// own, and ZSECURITY_RIGHT below is an int column that defaults to 0.
		/// </summary>
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get{return _ZSECURITY_CODE1;}
			set{_ZSECURITY_CODE1 = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get{return _ZSECURITY_CODE2;}
			set{_ZSECURITY_CODE2 = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get{return _ZSECURITY_CODE3;}
			set{_ZSECURITY_CODE3 = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get{return _ZSECURITY_CODE4;}
			set{_ZSECURITY_CODE4 = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get{return _ZSECURITY_CODE5;}
			set{_ZSECURITY_CODE5 = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get{return _ZSECURITY_CODE6;}
			set{_ZSECURITY_CODE6 = value;}
		}
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get{return _ZSECURITY_RIGHT;}
			set{_ZSECURITY_RIGHT = value;}
		}
	}
}
