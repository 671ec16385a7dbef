/*
 * Drives one ZNTHEMEM editing panel for a web request. OnInit lets the view read the request and
 * copies its database name, event arguments, status and logon id into the action and the
 * UID02185AM model. Process opens a writable StreamContext shared with the model before
 * base.Process runs, and Render writes the view back out. Each handler passes the view's entity to
 * the model and copies the returned exceptions to the view; the handlers that change data commit
 * only when that list is empty. Retrieval keeps lookup settings and key fields in the view's
 * ZZPanels under "UID02185A", so an ACTIVETAB retrieve can rebuild the same record.
 */
using System;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.JScript;
using Ixlelin.Framework.Database;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.UI;
using System.Web.UI;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
	public class UID02185AUI : Ixlelin.Framework.Business.BaseAction
	{ 
		/// <summary>
		/// Tag passed to every ZZTrace call in this class.
		/// </summary>
		private const string	ZFILE_NAME = "UID02185AC";
		private const string	IXLELIN_EDITION = "MIN";

		/// <summary>
		/// Shared by OnRetrieve and OnUserDef; its fields are overwritten, not cleared, between
		/// calls on the same instance.
		/// </summary>
		private Ixlelin.Framework.Business.XEventArgs	_XEventArgs = new Ixlelin.Framework.Business.XEventArgs();
		private UID02185AM _UID02185AM = new UID02185AM();
		private Ixlelin.Framework.UI.WebLookup objWebLookup = new Ixlelin.Framework.UI.WebLookup();
		private Ixlelin.Framework.UI.WebOption objWebOption = new Ixlelin.Framework.UI.WebOption();
		private Ixlelin.Framework.UI.WebCellsPanel oWebWxfPanel = new Ixlelin.Framework.UI.WebCellsPanel();
		private Ixlelin.Framework.ZZCaptions _Captions = new Ixlelin.Framework.ZZCaptions();
		private UID02185AV _UID02185AV = new UID02185AV();
		#region Constructor ...

		public UID02185AUI()
		{
		
		}
		#endregion Constructor ...

#region Trigger and Action... 
		public override void OnRetrieve(string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;

			UID02185AE objEntity = _UID02185AV.Entity;

			// LOOKUP picks the lookup column: the named column from ZZWebOption, every key column
			// for ZZLOOKUP_ANY_COLUMN, or UID_CODE when no option is set. The lookup text and
			// column also go into ZZPanels for a later ACTIVETAB.
			if(cDefined_Code=="LOOKUP")
			{
				if(_UID02185AV.ZZWebOption!="")
				{
					if(_UID02185AV.ZZWebOption!="ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"] = _UID02185AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02185AV.ZZWebOption;

						_UID02185AV.ZZPanels["UID02185A", "lookup"] = _UID02185AV.ZZLookup;
						_UID02185AV.ZZPanels["UID02185A", "column"] = _UID02185AV.ZZWebOption;
					}else
					{
						// Builds
						// ";ZNTHEMEM.THEME_CODE;ZNTHEMEM.UID_CODE;ZNTHEMEM.TABLE_NAME;ZNTHEMEM.COLUMN_NAME",
						// with a ';' before every name, including the first.
						string tParameters = "";

						tParameters += ";ZNTHEMEM.THEME_CODE";
						tParameters += ";ZNTHEMEM.UID_CODE";
						tParameters += ";ZNTHEMEM.TABLE_NAME";
						tParameters += ";ZNTHEMEM.COLUMN_NAME";

						_XEventArgs.Data["LOOKUP_DATA"] = _UID02185AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = tParameters;

						_UID02185AV.ZZPanels["UID02185A", "lookup"] = _UID02185AV.ZZLookup;
						_UID02185AV.ZZPanels["UID02185A", "column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}else
				{
					_XEventArgs.Data["LOOKUP_DATA"] = _UID02185AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "UID_CODE";

					_UID02185AV.ZZPanels["UID02185A", "lookup"] = _UID02185AV.ZZLookup;
					// The stored column is ZZWebOption, which is empty on this branch, so a later
					// ACTIVETAB restores an empty option rather than "UID_CODE".
					_UID02185AV.ZZPanels["UID02185A", "column"] = _UID02185AV.ZZWebOption;
				}
			}else
			if(cDefined_Code=="PICKUP")
			{
				// PICKUP reads the key fields back from a string in the PK_DATA format held in
				// ZZEventOpts, splitting on '|' and '=' with base64 decoding turned on.
				Spliter objSpliter = new Spliter(_UID02185AV.ZZEventOpts);
				objSpliter.Separator = '|';
				objSpliter.Separatorb = '=';
				objSpliter.DecodeBase64 = true;
				objSpliter.Split();
				
				objEntity.THEME_CODE = objSpliter["THEME_CODE"];
				objEntity.UID_CODE = objSpliter["UID_CODE"];
				objEntity.TABLE_NAME = objSpliter["TABLE_NAME"];
				objEntity.COLUMN_NAME = objSpliter["COLUMN_NAME"];
			}else
			if(cDefined_Code=="ACTIVETAB")
			{
				// ACTIVETAB restores the lookup, option, stage and view status saved in ZZPanels,
				// and rebuilds the key from its X-prefixed entries. Any other code, such as the
				// NEXT sent by OnDelete, retrieves with the entity as it stands.
				_UID02185AV.ZZLookup = _UID02185AV.ZZPanels["UID02185A", "lookup"];
				_UID02185AV.ZZWebOption = _UID02185AV.ZZPanels["UID02185A", "column"];
				_UID02185AV.ZZEventStage = _UID02185AV.ZZPanels["UID02185A", "stage"];
				oWebWxfPanel.VIEW_STATUS = _UID02185AV.ZZPanels.getVContexts("UID02185A", "view_status");

				objEntity.THEME_CODE = _UID02185AV.ZZPanels["UID02185A", "XTHEME_CODE"];
				objEntity.UID_CODE = _UID02185AV.ZZPanels["UID02185A", "XUID_CODE"];
				objEntity.TABLE_NAME = _UID02185AV.ZZPanels["UID02185A", "XTABLE_NAME"];
				objEntity.COLUMN_NAME = _UID02185AV.ZZPanels["UID02185A", "XCOLUMN_NAME"];
			}

			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			// The model returns the entity to show; its DATA_STATUS_CODE and Exceptions decide
			// what reaches the view.
			objEntity = _UID02185AM.Retrieves(_XEventArgs, objEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);
			foreach(LogisticException objException in objEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, objEntity.THEME_CODE);
			ZZTrace.Debug(ZFILE_NAME, objEntity.UID_CODE);
			ZZTrace.Debug(ZFILE_NAME, objEntity.TABLE_NAME);
			ZZTrace.Debug(ZFILE_NAME, objEntity.COLUMN_NAME);

			// For LOOKUP and for every other code alike, the view's entity and status codes change
			// only when the model marks the result Verified; otherwise the previous entity stays
			// in the view.
			if(cDefined_Code=="LOOKUP")
			{
				if(objEntity.DATA_STATUS_CODE=="Verified")
				{
					_UID02185AV.Entity = objEntity;
					_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
					_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;
				}
			}else
			{
				if(objEntity.DATA_STATUS_CODE=="Verified")
				{
					_UID02185AV.Entity = objEntity;
					_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
					_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;
				}
			}

			// Exceptions are handed to the view even when the entity was not replaced.
			_UID02185AV.Exceptions = objEntity.Exceptions;
		}
		public override void OnDefault()
		{
			UID02185AE objEntity = _UID02185AM.Default(_UID02185AV.Entity);
			// Commit only when the model reported no exceptions; otherwise nothing is committed
			// here and Process closes the context in its finally block.
			if(objEntity.Exceptions.Count==0)
			{
				this.Trans.Commit();

				_UID02185AV.Entity = objEntity;
				_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
				_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;
			}
			_UID02185AV.Exceptions = objEntity.Exceptions;
		}
		public override void OnUpdate()
		{
			UID02185AE objEntity = _UID02185AM.Update(_UID02185AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);
			foreach(LogisticException objException in objEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);

			// Same rule as OnDefault: the changed entity reaches the view only after a commit.
			if(objEntity.Exceptions.Count==0)
			{
				this.Trans.Commit();
				_UID02185AV.Entity = objEntity;
				_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
				_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;
			}
			
			_UID02185AV.Exceptions = objEntity.Exceptions;
		}
		public override void OnAddNew()
		{
			UID02185AE objEntity = _UID02185AM.AddNew(_UID02185AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity.DATA_STATUS_CODE);
			foreach(LogisticException objException in objEntity.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objException.Name + " - " + objException.Logistic + " - " + objException.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity.Exceptions.Count);
			if(objEntity.Exceptions.Count==0)
			{
				this.Trans.Commit();
				_UID02185AV.Entity = objEntity;
				_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
				_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;
			}
			_UID02185AV.Exceptions = objEntity.Exceptions;
		}
		public override void OnDelete()
		{
			UID02185AE objEntity = _UID02185AM.Delete(_UID02185AV.Entity);
			if(objEntity.Exceptions.Count==0)
			{
				// After the commit, OnRetrieve("NEXT") loads a record in place of the deleted one,
				// reusing _XEventArgs with UDEF_CODE set to NEXT.
				this.Trans.Commit();
					
				this.OnRetrieve("NEXT");

				_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
				_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;
			}
			// This replaces the exception list that OnRetrieve assigned, so after a successful
			// delete the view gets the list returned by Delete.
			_UID02185AV.Exceptions = objEntity.Exceptions;
		}
		/// <summary>
		/// Unlike the other data handlers, nothing is committed here; the action code, defined
		/// code, current view status and sender reach the model through _XEventArgs.
		/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02185AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID02185A";

			UID02185AE objEntity = _UID02185AM.UserDefine(_XEventArgs, _UID02185AV.Entity);
			if(objEntity.Exceptions.Count==0)
			{
				_UID02185AV.Entity = objEntity;
				_UID02185AV.ZZVIEW_STATUS_CODE = _UID02185AV.ZZEventStatus;
				_UID02185AV.ZZVIEW_STAGEU_CODE = _UID02185AV.ZZEventStage;

				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}

			_UID02185AV.Exceptions = objEntity.Exceptions;
		}

		public override void Process() 
		{
			try
			{
				// The model is given this same context and then initialized, so its work and the
				// handlers' Commit calls act on one transaction.
				this.Trans =  new StreamContext(DbName);
				this.Trans.Writeable = true;
				_UID02185AM.Trans = this.Trans;
				_UID02185AM.ZZLiveBlock = _UID02185AV.ZZLiveBlock;

				_UID02185AM.Initialize();

				base.Process();
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}catch(LogisticException le)
			{
				_UID02185AV.Exceptions.Add(le);
				ZZTrace.Error(ZFILE_NAME, le);
				try
				{
					this.Trans.RollBack();
				}catch(Exception ne)
				{
					ZZTrace.Error(ZFILE_NAME, ne);
				}
			}catch(Exception le)
			{
				// Any other exception is wrapped as a LogisticException with sender UID02185A, the
				// exception type name and its message, so the view lists it like the others.
				_UID02185AV.Exceptions.Add(new LogisticException("UID02185A", le.GetType().Name, le.Message));
				ZZTrace.Error(ZFILE_NAME, le);
				try
				{
					this.Trans.RollBack();
				}catch(Exception ne)
				{
					ZZTrace.Error(ZFILE_NAME, ne);
				}
			}
			finally
			{
				// Close runs on every path, whether the handlers committed, rolled back or did
				// neither.
				this.Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			// The view must read the request first, since every value copied below comes from it;
			// setValue runs last, after the model has the logon id.
			_UID02185AV.OnInit(objHttpContext);
			base.DbName = _UID02185AV.DbName;
			base.ZZEventArgs = _UID02185AV.ZZEventArgs;

			base.ZZVIEW_STATUS_CODE = _UID02185AV.ZZVIEW_STATUS_CODE;
			_UID02185AM.ZZLOGON_ID = _UID02185AV.ZZLOGON_ID;

			_UID02185AV.setValue();
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			_UID02185AV.getValue();
			_UID02185AV.Render(objTextWriter);
		}
#endregion Trigger and Action... 
	}
}
