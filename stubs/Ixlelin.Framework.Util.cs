// Stand-in for the maker's platform library Ixlelin.Framework.Util, written from its callers in this program.
using System;
using System.Configuration;
using System.IO;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	public class XConvert
	{
		private string _ZZLiveBlock = "";
		private StreamContext _Trans;
		public string ZZLiveBlock { get { return _ZZLiveBlock; } set { _ZZLiveBlock = value; } }
		public StreamContext Trans { get { return _Trans; } set { _Trans = value; } }

		public string ToDateTimeString(DateTime dValue) { return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy/MM/dd HH:mm:ss"); }
		public string ToString(string cValue) { return cValue == null ? "" : cValue; }
		public string ToString(int iValue) { return iValue.ToString(); }
		public string ToString(bool bValue) { return bValue ? "true" : "false"; }
		public int ToInt(string cValue) { int iValue; int.TryParse(cValue, out iValue); return iValue; }
		public bool ToBoolean(string cValue) { cValue = ToString(cValue).ToLower(); return cValue == "true" || cValue == "1" || cValue == "on" || cValue == "yes"; }
	}

	public class ZZGeneral
	{
		public static string Base64Encoder(string cText) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText)); }

		// the current request's value of a query or form field, "" if absent
		public static string XRequest(string cName)
		{
			return HttpContext.Current == null ? "" : HttpContext.Current.Request[cName] ?? "";
		}

		// the database file named by the setting ZZDbName, beside the application when relative; read once
		private static string ZZDB_NAME = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["ZZDbName"]);
		public static string DbName() { return ZZDB_NAME; }
	}

	// Splits "a|b|c" items into key=value pairs, each item Base64-encoded when DecodeBase64 is set.
	public class Spliter
	{
		private string _Text;
		private char _Separator = '|';
		private char _Separatorb = '=';
		private bool _DecodeBase64 = false;
		private VContexts _Values = new VContexts();

		public Spliter(string cText) { _Text = cText == null ? "" : cText; }
		public char Separator { get { return _Separator; } set { _Separator = value; } }
		public char Separatorb { get { return _Separatorb; } set { _Separatorb = value; } }
		public bool DecodeBase64 { get { return _DecodeBase64; } set { _DecodeBase64 = value; } }
		public string this[string cKey] { get { return _Values[cKey]; } }
		internal VContexts Values { get { return _Values; } }

		public void Split()
		{
			_Values = new VContexts();
			foreach(string cItem in _Text.Split(_Separator))
			{
				string cPair = cItem;
				if(_DecodeBase64)
				{
					try { cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cItem)); }
					catch(FormatException) { continue; }
				}
				int iAt = cPair.IndexOf(_Separatorb);
				if(iAt > 0) { _Values[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1); }
			}
		}
	}
}
