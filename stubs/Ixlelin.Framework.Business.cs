// Stand-in for the maker's platform library Ixlelin.Framework.Business, written from its callers in this program.
using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		private StreamContext _Trans;
		private string _ZZLiveBlock = "";
		private string _ZZLOGON_ID = "";
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public string ZZLOGON_ID { get { return _ZZLOGON_ID; } set { _ZZLOGON_ID = value; } }
	}

	public class XEventArgs
	{
		private string _UDEF_CODE = "";
		private string _Events = "";
		private string _STATUS_CODE = "";
		private string _Sender = "";
		private int _Top = 0;
		private VContexts _Data = new VContexts();
		public string UDEF_CODE { get { return _UDEF_CODE; } set { _UDEF_CODE = value; } }
		public string Events { get { return _Events; } set { _Events = value; } }
		public string STATUS_CODE { get { return _STATUS_CODE; } set { _STATUS_CODE = value; } }
		public string Sender { get { return _Sender; } set { _Sender = value; } }
		public int Top { get { return _Top; } set { _Top = value; } }
		public VContexts Data { get { return _Data; } }
	}

	// The handler the web host calls for a screen: OnInit, Process (which dispatches the posted event), Render.
	public class BaseAction: IHttpHandler
	{
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZEventArgs = "";
		private string _ZZVIEW_STATUS_CODE = "";
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }
		public string DbName { get { return _DbName; } set { _DbName = value; } }
		public string ZZEventArgs { get { return _ZZEventArgs; } set { _ZZEventArgs = value; } }
		public string ZZVIEW_STATUS_CODE { get { return _ZZVIEW_STATUS_CODE; } set { _ZZVIEW_STATUS_CODE = value; } }

		public bool IsReusable { get { return false; } }

		public void ProcessRequest(HttpContext objHttpContext)
		{
			OnInit(objHttpContext);
			Process();
			objHttpContext.Response.ContentType = "text/html";
			HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
			Render(objTextWriter);
			objTextWriter.Flush();
		}

		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		public virtual void OnRetrieve(string cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnUpdate() { }
		public virtual void OnAddNew() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(string cAction_Code, string cDefined_Code) { }

		public virtual void Process()
		{
			string[] cArgs = (ZZEventArgs + ";;").Split(';');
			switch(cArgs[0])
			{
				case "RETRIEVE": OnRetrieve(cArgs[1]); break;
				case "DEFAULT": OnDefault(); break;
				case "SAVE":
					if(ZZVIEW_STATUS_CODE == "ADDNEW") { OnAddNew(); }
					else if(ZZVIEW_STATUS_CODE == "UPDATE") { OnUpdate(); }
					break;
				case "DELETE": OnDelete(); break;
				case "USERDEF": OnUserDef(cArgs[1], cArgs[2]); break;
			}
		}
	}
}
