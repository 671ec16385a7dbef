/*
 * Holds the business logic for one screen's records in the ZNTHEMEM entity, keyed by THEME_CODE,
 * UID_CODE, TABLE_NAME and COLUMN_NAME: validation, defaults, a grid search, record-by-record
 * navigation, add, update and delete. Initialize must run once the inherited ZZLiveBlock, Trans
 * and ZZLOGON_ID are set, because it copies them into the helper objects and computes the
 * data-access rights. Each public operation first asks _DocsPermission for the matching right.
 * Problems are recorded as LogisticException entries on the entity's Exceptions list, which
 * callers inspect. The query fields and _DataPermission.TABLE_NAME are shared across calls; Verify
 * switches that table to ZUPRGHDM, and only AddNew switches it back.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Entity;

namespace Ixlelin.UserPanel {
//## CLASS: UID02185AM
	public class UID02185AM: BLogic
	{
		/// <summary>
		/// Used as the trace tag for the debug output in Retrieves.
		/// </summary>
		private			   const string ZFILE_NAME  = "UID02185AM";
		private			   const string IXLELIN_EDITION = "MIN";
	
		/// <summary>
		/// Query state shared by Verify, Update and Delete. Retrieves declares a local
		/// objRetrieveEntity that hides this field, but it still writes the objCondition field.
		/// </summary>
		private			   CriteriaRetrieve        				 objRetrieveEntity;
		private			   List<Dot.StreamObject.EntityObject> 	 objEntityContainer;
		private			   Condition         	 					 objCondition;
		/// <summary>
		/// Supplies per-column default values to Default; its UID_CODE is set in the constructor.
		/// </summary>
		private            ZZDefault							   objDefault     	 = new ZZDefault();		
		/// <summary>
		/// Its TABLE_NAME is reassigned between tables, so AccessCondition and DataAccessRight act
		/// on whichever table was set last on this instance.
		/// </summary>
		private            ZZDataPermission                   _DataPermission = new ZZDataPermission();
		private            ZZDocsPermission                   _DocsPermission = new ZZDocsPermission();
		private            ZZSetting                          _Setting		 = new ZZSetting();
		private            Ixlelin.Framework.Util.XConvert       _Convert		 = new Ixlelin.Framework.Util.XConvert();

		public UID02185AM(): base()
		{
            // Set here, before Initialize, so the default helper is tied to this screen's code
            // from construction on.
            objDefault.UID_CODE = "UID02185A";
		}

		/// <summary>
		/// Wires the inherited transaction, live block and logon id into every helper; without this
		/// call the helpers have no Trans to query with.
		/// </summary>
		public void Initialize()
		{
			objDefault.ZZLiveBlock = this.ZZLiveBlock;
			objDefault.Trans = this.Trans;
			objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
			_Convert.ZZLiveBlock = this.ZZLiveBlock;
			_Convert.Trans = this.Trans;
			
			this._DataPermission.ZZLiveBlock = this.ZZLiveBlock;
			this._DataPermission.Trans = this.Trans;
			this._DataPermission.TABLE_NAME = "ZNTHEMEM";
			this._DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
			// Computes the current user's access rights for ZNTHEMEM; AddNew later reads the
			// security codes from these rights.
			this._DataPermission.DataAccessRight();

			this._DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
			this._DocsPermission.Trans = this.Trans;

			this._Setting.ZZLOGON_ID = this.ZZLOGON_ID;
			this._Setting.Trans = this.Trans;
		}

		/// <summary>
		/// Trims the four key strings in place, so they must be non-null on entry. Every check then
		/// runs, so several DataMiss errors can build up in one call. COLUMN_COLS and COLUMN_ROWS
		/// are checked but not trimmed.
		/// </summary>
		public UID02185AE Verify(UID02185AE _Entity)
		{
			_Entity.THEME_CODE = _Entity.THEME_CODE.Trim();
			_Entity.UID_CODE = _Entity.UID_CODE.Trim();
			_Entity.TABLE_NAME = _Entity.TABLE_NAME.Trim();
			_Entity.COLUMN_NAME = _Entity.COLUMN_NAME.Trim();

			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.THEME_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("THEME_CODE", "DataMiss", ""));
			}

			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.UID_CODE))
			{
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
			}

			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.TABLE_NAME))
			{
				_Entity.Exceptions.Add(new LogisticException("TABLE_NAME", "DataMiss", ""));
			}

			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.COLUMN_NAME))
			{
				_Entity.Exceptions.Add(new LogisticException("COLUMN_NAME", "DataMiss", ""));
			}

			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.COLUMN_COLS))
			{
				_Entity.Exceptions.Add(new LogisticException("COLUMN_COLS", "DataMiss", ""));
			}

			if(Dot.StreamObject.Util.IsNullOrEmpty(_Entity.COLUMN_ROWS))
			{
				_Entity.Exceptions.Add(new LogisticException("COLUMN_ROWS", "DataMiss", ""));
			}
			
			// The program-master lookup runs only for a non-empty code, so an empty UID_CODE
			// yields just the DataMiss error and no DataNotFd.
			if(!Dot.StreamObject.Util.IsNullOrEmpty(_Entity.UID_CODE))
			{
				objRetrieveEntity = new CriteriaRetrieve(typeof(ZUPRGHDMEntity));
				// One row is enough, since only existence matters.
				objRetrieveEntity.Top = 1;
				objCondition = objRetrieveEntity.NewCondition();
				objCondition.Equals("UID_CODE", _Entity.UID_CODE);
				// Points the permission filter at the program-master table; this setting stays on
				// the shared helper after Verify returns.
				this._DataPermission.TABLE_NAME = "ZUPRGHDM";
				this._DataPermission.AccessCondition(objCondition);
				objEntityContainer = this.Trans.RetrieveEntitys(objRetrieveEntity);

				// Zero rows means the code is absent or hidden by the permission condition; both
				// cases report DataNotFd with the code as detail.
				if(objEntityContainer.Count == 0)
				{
					////## 錯誤訊息 : 此[項目代號]於UI程式主檔中不存在,請先輸入UI程式主檔: 
					_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
				}
				else
				{
					ZUPRGHDMEntity objEntity = (ZUPRGHDMEntity)objEntityContainer[0];
					if(objEntity.Verified)
					{
						// Replaces the caller's code with the stored value of the matched row.
						_Entity.UID_CODE = objEntity.UID_CODE;
					}
					else { //## 發生錯誤
						//## 錯誤訊息 : 此[項目代號]於UI程式主檔中不存在,請先輸入UI程式主檔: 
						_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", _Entity.UID_CODE));
					}
				}
			}

			return _Entity;
		}

		/// <summary>
		/// Returns a new list holding the same entity objects in the same order, each verified in
		/// place; an empty input gives an empty list.
		/// </summary>
		public System.Collections.Generic.List<UID02185AE> Verify(System.Collections.Generic.List<UID02185AE> _Entitys)
		{
			System.Collections.Generic.List<UID02185AE> _TempEntitys = new System.Collections.Generic.List<UID02185AE>();
			foreach(UID02185AE entity in _Entitys)
			{
				_TempEntitys.Add(this.Verify(entity));
			}
			return _TempEntitys;
		}

		public UID02185AE Default(UID02185AE _Entity)
		{
			// Each field is replaced by what the default helper returns for that column name,
			// given the field's current value.
			_Entity.THEME_CODE = objDefault.getDefault("THEME_CODE", _Entity.THEME_CODE);
			_Entity.UID_CODE = objDefault.getDefault("UID_CODE", _Entity.UID_CODE);
			_Entity.TABLE_NAME = objDefault.getDefault("TABLE_NAME", _Entity.TABLE_NAME);
			_Entity.COLUMN_NAME = objDefault.getDefault("COLUMN_NAME", _Entity.COLUMN_NAME);
			_Entity.ORDINAL = objDefault.getDefault("ORDINAL", _Entity.ORDINAL);
			_Entity.COLUMN_NROW = objDefault.getDefault("COLUMN_NROW", _Entity.COLUMN_NROW);
			_Entity.COLUMN_W = objDefault.getDefault("COLUMN_W", _Entity.COLUMN_W);
			_Entity.COLUMN_H = objDefault.getDefault("COLUMN_H", _Entity.COLUMN_H);
			_Entity.COLUMN_COLS = objDefault.getDefault("COLUMN_COLS", _Entity.COLUMN_COLS);
			_Entity.COLUMN_ROWS = objDefault.getDefault("COLUMN_ROWS", _Entity.COLUMN_ROWS);

			return _Entity;
		}

		/// <summary>
		/// Same pattern as the list Verify: a new list of the same objects, each passed through
		/// Default.
		/// </summary>
		public System.Collections.Generic.List<UID02185AE> Default(System.Collections.Generic.List<UID02185AE> _Entitys)
		{
			System.Collections.Generic.List<UID02185AE> _TempEntitys = new System.Collections.Generic.List<UID02185AE>();
			foreach(UID02185AE entity in _Entitys)
			{
				_TempEntitys.Add(this.Default(entity));
			}
			return _TempEntitys;
		}

		public UID02185AE Search(XEventArgs objEventArgs, UID02185AE _Entity)
		{
			// Without the ACCESS right the entity comes back with NotAccessRight and no grid.
			if(!_DocsPermission.AccessRight("UID02185A", this.ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02185A", "NotAccessRight", ""));
				return _Entity;		
			}
			ZZSQLStatement _sql  = new ZZSQLStatement();
			_sql.Trans=this.Trans;
			_sql.UID_CODE="UID02185A";
			_sql.ZZLiveBlock = this.ZZLiveBlock;
			// Restrict is one more than the requested count, e.g. Top 20 gives 21.
			_sql.Restrict = objEventArgs.Top + 1;
			_sql.Process("QID02185A");
			ZZQLite _qlite = _sql.oZZQLite;

			// Up to three filter pairs (T1/V1, T2/V2, T3/V3) from the event data are added to the
			// stored query QID02185A before Make builds the final SQL.
			_qlite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
			_qlite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
			_qlite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
			_qlite.Make();

			QueryRows _QueryRows = new QueryRows(this.Trans);
			_QueryRows.CommandText = _qlite.SQLStatement;
			// The reader's own row limit is fixed at 10, whatever objEventArgs.Top is.
			_QueryRows.Top = 10;
			_QueryRows.Open();

			Wxf _Wxf = new Wxf();
			// Every column from the query's attribute mappings is declared between XDeclareStart
			// and XDeclareFinal, before any row is added.
			_Wxf.XDeclareStart();
			foreach(AttributeMapping objAttributeMapping in _qlite.AttributeMappings)
			{
				_Wxf.XDeclare(objAttributeMapping);
			}
			_Wxf.XDeclareFinal();

			ZZCOLUMN oColumn = new ZZCOLUMN();
			oColumn.Trans = this.Trans;
			for(;
				!_QueryRows.EOF;
				_QueryRows.MoveNext()){
				string pk_data = "";

				_Wxf.AddNew();
				// inx is the column ordinal, so values are read by position and the result columns
				// must come in the same order as AttributeMappings.
				int inx = 0;
				foreach(AttributeMapping objAttributeMapping in _qlite.AttributeMappings)
				{
					object tempdata_value = _QueryRows[inx];
					_Wxf[objAttributeMapping.Name] = tempdata_value;

					// Loads metadata for the column; PK_COLUMN_BIT marks it as part of the primary
					// key.
					oColumn.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
					if(oColumn.PK_COLUMN_BIT){
						if(pk_data != ""){pk_data += "|";}
						// PK_DATA joins Base64("COLUMN=value") for each key column with "|". For
						// example, keys A=1 and B=x give Base64("A=1")|Base64("B=x"). Base64 never
						// emits "|", so the pieces split cleanly.
						pk_data += Ixlelin.Framework.Util.ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName +"="+ tempdata_value); 
					}
					
					inx++;
				}

				_Wxf.PK_DATA = pk_data;
				// Commits the current grid row before the reader moves on.
				_Wxf.Update();
			}
			_QueryRows.Close();
			_Entity.Wxf = _Wxf;
			return _Entity;
		}

		public UID02185AE Retrieves(XEventArgs objEventArgs, UID02185AE _Entity)
		{
			// Without the ACCESS right nothing is read and NotAccessRight is returned.
			if(!_DocsPermission.AccessRight("UID02185A", this.ZZLOGON_ID, "ACCESS"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02185A", "NotAccessRight", ""));
				return _Entity;		
			}
			
			CriteriaRetrieve	objRetrieveEntity = new CriteriaRetrieve(typeof(ZNTHEMEMEntity));
			List<ZNTHEMEMEntity> objEntitys;
			// Up to Top rows are fetched, but only the first one is copied into the entity.
			objRetrieveEntity.Top = objEventArgs.Top;
			objCondition = objRetrieveEntity.NewCondition();

			// The sort direction comes from the ZZOrderByAsc setting. Every case orders by
			// UID_CODE, and LAST and PREV reverse the direction.
			bool bOrderByAsc = _Setting.getBoolean("ZZOrderByAsc", "YES");
			switch (objEventArgs.UDEF_CODE)
			{
				// FIRST takes the first row in the configured order. With ascending codes A, B, C,
				// FIRST gives A, and LAST sorts descending and gives C.
				case "FIRST":
					objRetrieveEntity.OrderBy("UID_CODE", bOrderByAsc);
					break;
				case "LAST":
					objRetrieveEntity.OrderBy("UID_CODE", !bOrderByAsc);
					break;
				case "NEXT":
					// NEXT anchors on P_DATA when it is set, otherwise on the current UID_CODE.
					// The strict comparison plus same-direction sort makes the first row the
					// nearest successor: anchor B in A, B, C gives C.
					if(_Entity.P_DATA == "")
					{
						if(bOrderByAsc)
						{
							objCondition.GreaterThan("UID_CODE", _Entity.UID_CODE);
						}
						else
						{
							objCondition.LessThan("UID_CODE", _Entity.UID_CODE);
						}
					}
					else
					{
						if(bOrderByAsc)
						{
							objCondition.GreaterThan("UID_CODE", _Entity.P_DATA);
						}
						else
						{	
							objCondition.LessThan("UID_CODE", _Entity.P_DATA);
						}
					}
					objRetrieveEntity.OrderBy("UID_CODE", bOrderByAsc);
					break;
				// PREV always anchors on UID_CODE and sorts in reverse, so the first row is the
				// nearest predecessor: B gives A. Because only UID_CODE is compared, NEXT and PREV
				// step over every record that shares the anchor's UID_CODE.
				case "PREV":
					if(bOrderByAsc)
					{
						objCondition.LessThan("UID_CODE", _Entity.UID_CODE);
					}
					else
					{
						objCondition.GreaterThan("UID_CODE", _Entity.UID_CODE);
					}
					objRetrieveEntity.OrderBy("UID_CODE", !bOrderByAsc);
					break;
				case "CANCEL":
					objRetrieveEntity.OrderBy("UID_CODE", bOrderByAsc);
					break;
				case "LOOKUP":
					Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
					Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
					string LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
					string LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
					// The appended ";" makes Split always end with an empty element: "A;B" becomes
					// ["A","B",""]. Each element gets an Expression with LOOKUP_DATA, nested under
					// a new sub-condition when the event data has more than one entry.
					LOOKUP_COLUMN_NAME += ";";

					
					string[] lookupColumn = LOOKUP_COLUMN_NAME.Split(';');
					for(int i=0; i<lookupColumn.Length; i++)
					{
						string colname = lookupColumn[i];
						if(objEventArgs.Data.Count>1){objCondition.NewCondition().Expression(colname, LOOKUP_DATA);}
						else{objCondition.Expression(colname, LOOKUP_DATA);}
					}


					objRetrieveEntity.OrderBy("UID_CODE", bOrderByAsc);
					break;
				case "ACTIVETAB":
				// Only non-empty key fields become equality filters; an empty field leaves that
				// column unconstrained.
				if(_Entity.THEME_CODE!=""){ objCondition.Equals("THEME_CODE", _Entity.THEME_CODE);}
				if(_Entity.UID_CODE!=""){ objCondition.Equals("UID_CODE", _Entity.UID_CODE);}
				if(_Entity.TABLE_NAME!=""){ objCondition.Equals("TABLE_NAME", _Entity.TABLE_NAME);}
				if(_Entity.COLUMN_NAME!=""){ objCondition.Equals("COLUMN_NAME", _Entity.COLUMN_NAME);}
					objRetrieveEntity.OrderBy("UID_CODE", bOrderByAsc);
					break;
				default:
				// Unrecognised codes filter the same way as ACTIVETAB.
				if(_Entity.THEME_CODE!=""){ objCondition.Equals("THEME_CODE", _Entity.THEME_CODE);}
				if(_Entity.UID_CODE!=""){ objCondition.Equals("UID_CODE", _Entity.UID_CODE);}
				if(_Entity.TABLE_NAME!=""){ objCondition.Equals("TABLE_NAME", _Entity.TABLE_NAME);}
				if(_Entity.COLUMN_NAME!=""){ objCondition.Equals("COLUMN_NAME", _Entity.COLUMN_NAME);}
					objRetrieveEntity.OrderBy("UID_CODE", bOrderByAsc);
					break;					
			}
			//## 權限
			this._DataPermission.AccessCondition(objCondition);

			// The permission condition was added just above using _DataPermission's current
			// TABLE_NAME, which is ZUPRGHDM if Verify has already run on this instance.
			objEntitys = this.Trans.RetrieveEntitys<ZNTHEMEMEntity>(objRetrieveEntity);
			Dot.StreamObject.ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);

			// An empty result maps to a navigation error: NEXT gives DataEOF, PREV gives DataBOF,
			// FIRST or LAST give DataBlank. LOOKUP and ACTIVETAB return the entity untouched.
			// CANCEL marks it Verified, and any other code leaves it as is.
			if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE== "NEXT" )
			{
				//## 錯誤訊息 : 已經是最後一筆資料EOF
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataEOF", "DataEOF"));
				return _Entity;
			}
			else if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE=="PREV")
			{
				//##錯誤訊息 : 已是第一筆資料BOF
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataBOF", "DataBOF"));
				return _Entity;
			}
			else if(objEntitys.Count == 0 && (objEventArgs.UDEF_CODE=="FIRST" || objEventArgs.UDEF_CODE == "LAST"))
			{
				//##錯誤訊息 : 查無資料,請重新設定條件
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataBlank", "DataBlank"));
				return _Entity;
			}
			else if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
			{
			}
			else if(objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
			{
			}
			else if(objEntitys.Count == 0)
			{
				if(objEventArgs.UDEF_CODE=="CANCEL")
				{
					_Entity.DATA_STATUS_CODE = "Verified";
				}
			}
			else
			{	
				ZNTHEMEMEntity objEntity = objEntitys[0];

				// Sets a static trace flag, so debug logging stays on for later calls as well.
				Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;
				_Entity.THEME_CODE = objEntity.THEME_CODE;
				_Entity.UID_CODE = objEntity.UID_CODE;
				_Entity.TABLE_NAME = objEntity.TABLE_NAME;
				_Entity.COLUMN_NAME = objEntity.COLUMN_NAME;
				_Entity.ORDINAL = objEntity.ORDINAL;
				_Entity.COLUMN_NROW = objEntity.COLUMN_NROW;
				_Entity.COLUMN_W = objEntity.COLUMN_W;
				_Entity.COLUMN_H = objEntity.COLUMN_H;
				_Entity.COLUMN_COLS = objEntity.COLUMN_COLS;
				_Entity.COLUMN_ROWS = objEntity.COLUMN_ROWS;

				// Audit dates are turned into strings for the entity; the security codes are
				// echoed read-only.
				_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
				_Entity.UZADD_USER = objEntity.ZADD_USER;
				_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
				_Entity.UZCHG_USER = objEntity.ZCHG_USER;
				_Entity.USECURITY_CODE1  = objEntity.ZSECURITY_CODE1;
				_Entity.USECURITY_CODE2  = objEntity.ZSECURITY_CODE2;
				_Entity.USECURITY_CODE3  = objEntity.ZSECURITY_CODE3;
				_Entity.USECURITY_CODE4  = objEntity.ZSECURITY_CODE4;
				_Entity.USECURITY_CODE5  = objEntity.ZSECURITY_CODE5;
				_Entity.USECURITY_CODE6  = objEntity.ZSECURITY_CODE6;
				_Entity.DATA_STATUS_CODE = "Verified";
			}
			return _Entity;
		}
		public UID02185AE AddNew(UID02185AE _Entity)
		{
			// Needs the ADDNEW right before any validation runs.
			if(!_DocsPermission.AccessRight("UID02185A", this.ZZLOGON_ID, "ADDNEW"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02185A", "NotAddnewRight", ""));
				return _Entity;		
			}

			// The activity code is set before Verify, so it is already in place during
			// verification.
			_Entity.ATVT_CODE = "ADDNEW";
			_Entity = Verify(_Entity);
			// Any exception on the entity stops the insert, including ones it carried in.
			if(_Entity.Exceptions.Count>0){
				return _Entity;
			}

			ZNTHEMEMEntity objEntity = new ZNTHEMEMEntity();
			ZZHDKeyLib oHDKeyLib = new ZZHDKeyLib();
			oHDKeyLib.Trans=this.Trans;

			objEntity.THEME_CODE = _Entity.THEME_CODE;
			objEntity.UID_CODE = _Entity.UID_CODE;
			objEntity.TABLE_NAME = _Entity.TABLE_NAME;
			objEntity.COLUMN_NAME = _Entity.COLUMN_NAME;

			// Fills objEntity by its four key fields; Verified then means a row with that key
			// already exists, which is rejected as DataExist.
			Trans.RetrieveEntity(objEntity);
			if(objEntity.Verified)
			{
				//## 錯誤訊息 : 此[%s]資料已經存在
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataExist", _Entity.UID_CODE));
				return _Entity;		
			}

			objEntity.ZADD_DATE = DateTime.Now;
			objEntity.ZADD_USER = this.ZZLOGON_ID;

			//## 權限
			this._DataPermission.TABLE_NAME = "ZNTHEMEM";
			// Rights are recomputed for ZNTHEMEM, since Verify left the helper pointed at
			// ZUPRGHDM; the security codes below come from this result.
			this._DataPermission.DataAccessRight();
			// The new row takes the current user's security codes and SECURITY_RIGHT, and the
			// codes are echoed back to the entity.
			objEntity.ZSECURITY_CODE1 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
			objEntity.ZSECURITY_CODE2 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
			objEntity.ZSECURITY_CODE3 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
			objEntity.ZSECURITY_CODE4 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
			objEntity.ZSECURITY_CODE5 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
			objEntity.ZSECURITY_CODE6 = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
			objEntity.ZSECURITY_RIGHT = this._DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");

			_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
			_Entity.UZADD_USER = objEntity.ZADD_USER;
			// Only the add stamps are set on a new row, so the change fields echo whatever the
			// fresh entity already holds.
			_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
			_Entity.UZCHG_USER = objEntity.ZCHG_USER;
			_Entity.USECURITY_CODE1  = objEntity.ZSECURITY_CODE1;
			_Entity.USECURITY_CODE2  = objEntity.ZSECURITY_CODE2;
			_Entity.USECURITY_CODE3  = objEntity.ZSECURITY_CODE3;
			_Entity.USECURITY_CODE4  = objEntity.ZSECURITY_CODE4;
			_Entity.USECURITY_CODE5  = objEntity.ZSECURITY_CODE5;
			_Entity.USECURITY_CODE6  = objEntity.ZSECURITY_CODE6;

			objEntity.THEME_CODE = _Entity.THEME_CODE;
			objEntity.UID_CODE = _Entity.UID_CODE;
			objEntity.TABLE_NAME = _Entity.TABLE_NAME;
			objEntity.COLUMN_NAME = _Entity.COLUMN_NAME;
			objEntity.ORDINAL = _Entity.ORDINAL;
			objEntity.COLUMN_NROW = _Entity.COLUMN_NROW;
			objEntity.COLUMN_W = _Entity.COLUMN_W;
			objEntity.COLUMN_H = _Entity.COLUMN_H;
			objEntity.COLUMN_COLS = _Entity.COLUMN_COLS;
			objEntity.COLUMN_ROWS = _Entity.COLUMN_ROWS;
			
			// Persists the row; the entity is marked Verified only after the save call returns.
			Trans.SaveChanges(objEntity);
			_Entity.DATA_STATUS_CODE = "Verified";

			return _Entity;
		}

		public UID02185AE Update(UID02185AE _Entity)
		{
			// Needs the UPDATE right.
			if(!_DocsPermission.AccessRight("UID02185A", this.ZZLOGON_ID, "UPDATE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02185A", "NotUpdateRight", ""));
				return _Entity;		
			}

			_Entity.ATVT_CODE = "UPDATE";

			//## [Key Fields] 如果有空白  
			if(_Entity.THEME_CODE=="")
			{
				_Entity.Exceptions.Add(new LogisticException("THEME_CODE", "DataMiss", ""));
			}
			if(_Entity.UID_CODE=="")
			{
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
			}
			if(_Entity.TABLE_NAME=="")
			{
				_Entity.Exceptions.Add(new LogisticException("TABLE_NAME", "DataMiss", ""));
			}
			if(_Entity.COLUMN_NAME=="")
			{
				_Entity.Exceptions.Add(new LogisticException("COLUMN_NAME", "DataMiss", ""));
			}
			_Entity = Verify(_Entity);
			if(_Entity.Exceptions.Count>0){
				return _Entity;
			}

			objRetrieveEntity = new CriteriaRetrieve(typeof(ZNTHEMEMEntity));
			objCondition = objRetrieveEntity.NewCondition();
			objCondition.Equals("THEME_CODE", _Entity.THEME_CODE);
			objCondition.Equals("UID_CODE", _Entity.UID_CODE);
			objCondition.Equals("TABLE_NAME", _Entity.TABLE_NAME);
			objCondition.Equals("COLUMN_NAME", _Entity.COLUMN_NAME);

			//## 權限
			this._DataPermission.UpdateCondition(objCondition);
			// The update-permission condition is applied first, so a row the user may not change
			// comes back as null or unverified and is reported as DataNotFd.
			EntityObject objEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
			if(objEntity!=null)
			{
				ZNTHEMEMEntity objEntity2 = (ZNTHEMEMEntity)objEntity;
				if(objEntity2.Verified)
				{
					objEntity2.ZCHG_DATE = DateTime.Now;
					objEntity2.ZCHG_USER = this.ZZLOGON_ID;

					// The key fields are rewritten with the same values used to find the row, so
					// an update never changes a record's key.
					objEntity2.THEME_CODE = _Entity.THEME_CODE;
					objEntity2.UID_CODE = _Entity.UID_CODE;
					objEntity2.TABLE_NAME = _Entity.TABLE_NAME;
					objEntity2.COLUMN_NAME = _Entity.COLUMN_NAME;
					objEntity2.ORDINAL = _Entity.ORDINAL;
					objEntity2.COLUMN_NROW = _Entity.COLUMN_NROW;
					objEntity2.COLUMN_W = _Entity.COLUMN_W;
					objEntity2.COLUMN_H = _Entity.COLUMN_H;
					objEntity2.COLUMN_COLS = _Entity.COLUMN_COLS;
					objEntity2.COLUMN_ROWS = _Entity.COLUMN_ROWS;
					// Saved before echoing, so the returned change date and user are the new ones.
					this.Trans.SaveChanges(objEntity2);

					_Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity2.ZADD_DATE);
					_Entity.UZADD_USER = objEntity2.ZADD_USER;
					_Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity2.ZCHG_DATE);
					_Entity.UZCHG_USER = objEntity2.ZCHG_USER;
					_Entity.USECURITY_CODE1  = objEntity2.ZSECURITY_CODE1;
					_Entity.USECURITY_CODE2  = objEntity2.ZSECURITY_CODE2;
					_Entity.USECURITY_CODE3  = objEntity2.ZSECURITY_CODE3;
					_Entity.USECURITY_CODE4  = objEntity2.ZSECURITY_CODE4;
					_Entity.USECURITY_CODE5  = objEntity2.ZSECURITY_CODE5;
					_Entity.USECURITY_CODE6  = objEntity2.ZSECURITY_CODE6;
					_Entity.DATA_STATUS_CODE = "Verified";
				}
				else 
				{ //## 錯誤訊息 : 此[項目代號]資料不存在,請重新輸入
					_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
				}
			}
			else 
			{ //## 錯誤訊息 : 此[項目代號]資料不存在,請重新輸入
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
			}
			return _Entity;
		}

		public UID02185AE Delete(UID02185AE _Entity)
		{
			// Needs the DELETE right.
			if(!_DocsPermission.AccessRight("UID02185A", this.ZZLOGON_ID, "DELETE"))
			{
				_Entity.Exceptions.Add(new LogisticException("UID02185A", "NotDeleteRight", ""));
				return _Entity;		
			}

			_Entity.ATVT_CODE = "DELETE";
			// Unlike Update, Delete stops at the first empty key field, so at most one DataMiss is
			// reported. It neither trims the keys nor calls Verify.
			if(_Entity.THEME_CODE=="")
			{
				_Entity.Exceptions.Add(new LogisticException("THEME_CODE", "DataMiss", ""));
				return _Entity;
			}

			if(_Entity.UID_CODE=="")
			{
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataMiss", ""));
				return _Entity;
			}

			if(_Entity.TABLE_NAME=="")
			{
				_Entity.Exceptions.Add(new LogisticException("TABLE_NAME", "DataMiss", ""));
				return _Entity;
			}

			if(_Entity.COLUMN_NAME=="")
			{
				_Entity.Exceptions.Add(new LogisticException("COLUMN_NAME", "DataMiss", ""));
				return _Entity;
			}

			objRetrieveEntity = new CriteriaRetrieve(typeof(ZNTHEMEMEntity));
			objCondition = objRetrieveEntity.NewCondition();

			objCondition.Equals("THEME_CODE", _Entity.THEME_CODE);
			objCondition.Equals("UID_CODE", _Entity.UID_CODE);
			objCondition.Equals("TABLE_NAME", _Entity.TABLE_NAME);
			objCondition.Equals("COLUMN_NAME", _Entity.COLUMN_NAME);

			//## 權限
			this._DataPermission.DeleteCondition(objCondition);
			// The delete-permission condition is on the query, so rows the user may not delete are
			// not found and report DataNotFd.
			EntityObject objEntity = this.Trans.RetrieveEntity(objRetrieveEntity);
			if(objEntity!=null)
			{
				if(objEntity.Verified)
				{
					// On success the entity is returned with no status change and no exceptions
					// added.
					this.Trans.DeleteEntity(objEntity);
				}
				else 
				{ //## 錯誤訊息 : 此[項目代號]資料不存在,請重新輸入
					_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
					return _Entity;
				}
			}
			else 
			{ //## 錯誤訊息 : 此[項目代號]資料不存在,請重新輸入
				_Entity.Exceptions.Add(new LogisticException("UID_CODE", "DataNotFd", ""));
			}
			return _Entity;
		}

		/// <summary>
		/// Returns the entity unchanged; no custom event is handled here.
		/// </summary>
		public UID02185AE UserDefine(XEventArgs cMethod, UID02185AE _Entity)
		{
			return _Entity;
		}
	}
}
