/*
 * Holds one row of the ZNTHEMEM table as a property bag, plus status, optional, security and audit
 * values kept beside it. The ten defined properties each carry an AttributeMapping to a ZNTHEMEM
 * column of the same name, while the status, optional, security and audit properties carry none.
 * PK_DATA packs the four key columns into one pipe-separated string, and the PICKUP branch of
 * UID02185AUI.OnRetrieve splits a string of that shape back into the same four fields. No property
 * checks its input: fields start as an empty string, zero or false, except the status code and the
 * security right.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	public class UID02185AE: EntityObject
	{
		/// <summary>
		/// Key columns of the row; these four alone make up PK_DATA, so adding or renaming one
		/// means changing PK_DATA and the PICKUP parsing in UID02185AUI together.
		/// </summary>
		private string _THEME_CODE = "";
		private string _UID_CODE = "";
		private string _TABLE_NAME = "";
		private string _COLUMN_NAME = "";

		/// <summary>
		/// Ordering and layout values of the column; none of them take part in PK_DATA.
		/// </summary>
		private int _ORDINAL = 0;
		private bool _COLUMN_NROW = false;
		private int _COLUMN_W = 0;
		private int _COLUMN_H = 0;
		private int _COLUMN_COLS = 0;
		private int _COLUMN_ROWS = 0;

		//Virtual Attribute........
		public List<LogisticException>	Exceptions = new List<LogisticException>();	

		//Status & Environtment Atrributes... 
		private string	_DATA_ATVT_CODE = "";					//Former Status Code...
		/// <summary>
		/// Starts as "Unproven"; UID02185AUI.OnRetrieve only puts a retrieved entity into the view
		/// once the model has set this to "Verified".
		/// </summary>
		private string	_DATA_STATUS_CODE = "Unproven";			//Current Status Code...
		private string	_ATVT_CODE	      = "";					//Current Event/Transaction Code...

		//Complementer Data...
		private string	_P_DATA = "";
		/// <summary>
		/// Created with each entity, so Wxf is never null unless a caller assigns null.
		/// </summary>
		private Wxf		_Wxf = new Wxf();

		private string _USECURITY_CODE1	= "";
		private string _USECURITY_CODE2	= "";
		private string _USECURITY_CODE3	= "";
		private string _USECURITY_CODE4	= "";
		private string _USECURITY_CODE5	= "";
		private string _USECURITY_CODE6	= "";
		private int _USECURITY_RIGHT	= 50;
		private string _UZADD_DATE	= "";
		private string _UZADD_USER	= "";
		private string _UZCHG_DATE	= "";
		private string _UZCHG_USER	= "";

		#region defined properties
		[AttributeMapping(TableName="ZNTHEMEM", ColumnName = "THEME_CODE")]
		public string THEME_CODE 
		{
			get{return _THEME_CODE;}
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
		#endregion defined properties

		#region reffered properties
		//Class of Status...
		public string DATA_STATUS_CODE
		{
			get{return _DATA_STATUS_CODE;}
			set{_DATA_STATUS_CODE = value;}
		}
		public string DATA_ATVT_CODE
		{
			get{return _DATA_ATVT_CODE;}
			set{_DATA_ATVT_CODE = value;}
		}
		public string ATVT_CODE
		{
			get{return _ATVT_CODE;}
			set{_ATVT_CODE = value;}
		}
		//----------Optional Data ------------
		public string P_DATA
		{
			get{return _P_DATA;}
			set{_P_DATA = value;}
		}
		public Wxf Wxf
		{
			get{return _Wxf;}
			set{_Wxf = value;}
		}
		//-----------------------------------
		public string	PK_DATA
		{
			get
			{
				// Each key is written as NAME=value and passed through ZZGeneral.Base64Encoder on
				// its own, then the four parts are joined with '|' in the fixed order THEME_CODE,
				// UID_CODE, TABLE_NAME, COLUMN_NAME. For example, THEME_CODE "T1" gives
				// Base64Encoder("THEME_CODE=T1") as the first segment. Empty keys still produce
				// four segments, since the name and '=' are always present.
				return 
					ZZGeneral.Base64Encoder("THEME_CODE=" +THEME_CODE) + "|" +
					ZZGeneral.Base64Encoder("UID_CODE=" +UID_CODE) + "|" +
					ZZGeneral.Base64Encoder("TABLE_NAME=" +TABLE_NAME) + "|" +
					ZZGeneral.Base64Encoder("COLUMN_NAME=" +COLUMN_NAME);
			}
		}
		public string USECURITY_CODE1
		{
			get{return _USECURITY_CODE1;}
			set{_USECURITY_CODE1 = value;}
		}
		public string USECURITY_CODE2
		{
			get{return _USECURITY_CODE2;}
			set{_USECURITY_CODE2 = value;}
		}
		public string USECURITY_CODE3
		{
			get{return _USECURITY_CODE3;}
			set{_USECURITY_CODE3 = value;}
		}
		public string USECURITY_CODE4
		{
			get{return _USECURITY_CODE4;}
			set{_USECURITY_CODE4 = value;}
		}
		public string USECURITY_CODE5
		{
			get{return _USECURITY_CODE5;}
			set{_USECURITY_CODE5 = value;}
		}
		public string USECURITY_CODE6
		{
			get{return _USECURITY_CODE6;}
			set{_USECURITY_CODE6 = value;}
		}
		public int USECURITY_RIGHT
		{
			get{return _USECURITY_RIGHT;}
			set{_USECURITY_RIGHT = value;}
		}
		public string UZADD_DATE
		{
			get{return _UZADD_DATE;}
			set{_UZADD_DATE = value;}
		}
		public string UZADD_USER
		{
			get{return _UZADD_USER;}
			set{_UZADD_USER = value;}
		}
		public string UZCHG_DATE
		{
			get{return _UZCHG_DATE;}
			set{_UZCHG_DATE = value;}
		}
		public string UZCHG_USER
		{
			get{return _UZCHG_USER;}
			set{_UZCHG_USER = value;}
		}
		#endregion reffered properties
	}
}
