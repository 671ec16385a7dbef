/*
 * Holds one row of table ZUPRGHDM, mapping only its UID_CODE column through one property.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	public class ZUPRGHDMEntity: EntityObject
	{
		private string _UID_CODE = "";

		[AttributeMapping(TableName="ZUPRGHDM", ColumnName = "UID_CODE")]
		public string UID_CODE 
		{
			get{return _UID_CODE;}
			set{_UID_CODE = value;}
		}
	}
}
