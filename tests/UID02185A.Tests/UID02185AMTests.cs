/*
 * Each test runs the business logic UID02185AM on a database built for it by ZZDatabase.Create
 * (given any extra SQL) and opened for one logon by ZZDatabase.Logic. The helpers build an entity
 * from the four key fields, flatten its exceptions to "Name:Logistic" items so one string
 * comparison checks every error and their order, and reduce a browse call to either the UID_CODE
 * reached or its errors. The tests cover adding, updating, deleting, rights, browsing in both
 * orders, lookup, data-profile restriction, retrieval by key and search.
 */
using System;
using System.Linq;
using Dot.StreamObject;
using Ixlelin.Entity;
using Ixlelin.Framework.Business;
using Xunit;

namespace Ixlelin.UserPanel.Tests
{
	// UID02185AM's rules on the shipped data: ZNTHEMEM holds DEFAULT/UID02185A, DEFAULT/UID02186A (security code HQ)
	// and DEFAULT/UID02187A (BR); ADMIN has every right, CLERK only ACCESS and only rows of HQ.
	public class UID02185AMTests
	{
		/// <summary>
		/// COLUMN_COLS and COLUMN_ROWS are set to 1 because AddNew reports them as DataMiss when
		/// left unset, as the missing-fields test shows.
		/// </summary>
		private static UID02185AE Entity(string cTHEME_CODE, string cUID_CODE, string cTABLE_NAME, string cCOLUMN_NAME)
		{
			UID02185AE objEntity = new UID02185AE();
			objEntity.THEME_CODE = cTHEME_CODE;
			objEntity.UID_CODE = cUID_CODE;
			objEntity.TABLE_NAME = cTABLE_NAME;
			objEntity.COLUMN_NAME = cCOLUMN_NAME;
			objEntity.COLUMN_COLS = 1;
			objEntity.COLUMN_ROWS = 1;
			return objEntity;
		}

		/// <summary>
		/// An empty string means the entity carries no exceptions, which the tests treat as
		/// success.
		/// </summary>
		private static string Errors(UID02185AE objEntity)
		{
			return string.Join(",", objEntity.Exceptions.Select(objException => objException.Name + ":" + objException.Logistic));
		}

		/// <summary>
		/// Only LOOKUP carries search text and columns in Data; the other codes move from the given
		/// UID_CODE with the other key fields left blank.
		/// </summary>
		private static UID02185AE Retrieve(UID02185AM objLogic, string cCode, string cUID_CODE, string cLookupColumns = "", string cLookupData = "")
		{
			XEventArgs objEventArgs = new XEventArgs();
			objEventArgs.UDEF_CODE = cCode;
			if(cCode == "LOOKUP")
			{
				objEventArgs.Data["LOOKUP_DATA"] = cLookupData;
				objEventArgs.Data["LOOKUP_COLUMN_NAME"] = cLookupColumns;
			}
			return objLogic.Retrieves(objEventArgs, Entity("", cUID_CODE, "", ""));
		}

		/// <summary>
		/// Returning the UID_CODE on Verified and the errors otherwise lets one Assert.Equal check
		/// both a reached row and a refusal.
		/// </summary>
		private static string Browse(UID02185AM objLogic, string cCode, string cUID_CODE)
		{
			UID02185AE objEntity = Retrieve(objLogic, cCode, cUID_CODE);
			return objEntity.DATA_STATUS_CODE == "Verified" ? objEntity.UID_CODE : Errors(objEntity);
		}

		[Fact]
		public void AddNewSavesTheRowStampedWithTheUserAndItsSecurityCodes()
		{
			// CLERK gets ADDNEW only through this extra row.
			string cDbName = ZZDatabase.Create("INSERT INTO ZZDOCSRIGHT VALUES ('UID02185A', 'CLERK', 'ADDNEW')");
			UID02185AM objLogic = ZZDatabase.Logic(cDbName, "CLERK");
			// The spaces around " DARK " are expected to be trimmed, since the row is read back
			// under "DARK".
			UID02185AE objEntity = objLogic.AddNew(Entity(" DARK ", "UID02185A", "ZNTHEMEM", "ORDINAL"));
			Assert.Equal("", Errors(objEntity));
			// The add is committed and its connection closed before the row is read back through a
			// new StreamContext on the same database.
			objLogic.Trans.Commit();
			objLogic.Trans.Close();

			ZNTHEMEMEntity objRow = new ZNTHEMEMEntity();
			objRow.THEME_CODE = "DARK";
			objRow.UID_CODE = "UID02185A";
			objRow.TABLE_NAME = "ZNTHEMEM";
			objRow.COLUMN_NAME = "ORDINAL";
			new StreamContext(cDbName).RetrieveEntity(objRow);
			Assert.True(objRow.Verified);
			Assert.Equal("CLERK", objRow.ZADD_USER);
			// ZADD_DATE is only checked to be within five minutes of now.
			Assert.True(DateTime.Now - objRow.ZADD_DATE < TimeSpan.FromMinutes(5));
			// HQ is CLERK's security code, stamped onto the new row.
			Assert.Equal("HQ", objRow.ZSECURITY_CODE1);
			Assert.Equal(10, objRow.ZSECURITY_RIGHT);
		}

		[Fact]
		public void AddNewRefusesMissingFieldsAnUnknownProgramAndAnExistingKey()
		{
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create(), "ADMIN");
			UID02185AE objEntity = new UID02185AE();
			objEntity.UID_CODE = "NOPE";
			// An entity with only an unknown UID_CODE lists every missing field in this order,
			// then DataNotFd for the program code.
			Assert.Equal("THEME_CODE:DataMiss,TABLE_NAME:DataMiss,COLUMN_NAME:DataMiss,COLUMN_COLS:DataMiss,COLUMN_ROWS:DataMiss,UID_CODE:DataNotFd", Errors(objLogic.AddNew(objEntity)));
			// This key is expected in the shipped data, so adding it again gives DataExist.
			Assert.Equal("UID_CODE:DataExist", Errors(objLogic.AddNew(Entity("DEFAULT", "UID02185A", "ZNTHEMEM", "THEME_CODE"))));
		}

		[Fact]
		public void UpdateAndDeleteOfAMissingRowAnswerDataNotFd()
		{
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create(), "ADMIN");
			// DARK is not in the shipped data, so both Update and Delete report DataNotFd.
			Assert.Equal("UID_CODE:DataNotFd", Errors(objLogic.Update(Entity("DARK", "UID02185A", "ZNTHEMEM", "THEME_CODE"))));
			Assert.Equal("UID_CODE:DataNotFd", Errors(objLogic.Delete(Entity("DARK", "UID02185A", "ZNTHEMEM", "THEME_CODE"))));
			// A blank COLUMN_NAME is reported alone as DataMiss.
			Assert.Equal("COLUMN_NAME:DataMiss", Errors(objLogic.Delete(Entity("DEFAULT", "UID02185A", "ZNTHEMEM", ""))));
		}

		[Fact]
		public void EachActionNeedsItsRight()
		{
			string cDbName = ZZDatabase.Create();
			UID02185AM objClerk = ZZDatabase.Logic(cDbName, "CLERK");
			// Refusals are named after the program code, not a field.
			Assert.Equal("UID02185A:NotAddnewRight", Errors(objClerk.AddNew(Entity("DARK", "UID02185A", "ZNTHEMEM", "THEME_CODE"))));
			Assert.Equal("UID02185A:NotUpdateRight", Errors(objClerk.Update(Entity("DEFAULT", "UID02185A", "ZNTHEMEM", "THEME_CODE"))));
			Assert.Equal("UID02185A:NotDeleteRight", Errors(objClerk.Delete(Entity("DEFAULT", "UID02185A", "ZNTHEMEM", "THEME_CODE"))));
			objClerk.Trans.Close();
			// An empty logon has no rights, so browsing and Search both answer NotAccessRight.
			UID02185AM objNobody = ZZDatabase.Logic(cDbName, "");
			Assert.Equal("UID02185A:NotAccessRight", Browse(objNobody, "FIRST", ""));
			Assert.Equal("UID02185A:NotAccessRight", Errors(objNobody.Search(new XEventArgs(), new UID02185AE())));
		}

		[Fact]
		public void BrowsesByUidCodeAndSaysWhereItEnds()
		{
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create(), "ADMIN");
			// In ascending order, FIRST and LAST give the smallest and largest UID_CODE; NEXT
			// after UID02187A gives DataEOF, PREV before UID02185A gives DataBOF, and CANCEL from
			// UID02187A lands on UID02185A.
			Assert.Equal("UID02185A", Browse(objLogic, "FIRST", ""));
			Assert.Equal("UID02186A", Browse(objLogic, "NEXT", "UID02185A"));
			Assert.Equal("UID_CODE:DataEOF", Browse(objLogic, "NEXT", "UID02187A"));
			Assert.Equal("UID02186A", Browse(objLogic, "PREV", "UID02187A"));
			Assert.Equal("UID_CODE:DataBOF", Browse(objLogic, "PREV", "UID02185A"));
			Assert.Equal("UID02187A", Browse(objLogic, "LAST", ""));
			Assert.Equal("UID02185A", Browse(objLogic, "CANCEL", "UID02187A"));
		}

		[Fact]
		public void BrowsesDownwardsWhenTheUsersOrderIsNotAscending()
		{
			// With ZZOrderByAsc set to NO for ADMIN, FIRST gives the largest UID_CODE and NEXT
			// moves to a smaller one.
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create("INSERT INTO ZZSETTING VALUES ('ADMIN', 'ZZOrderByAsc', 'NO')"), "ADMIN");
			Assert.Equal("UID02187A", Browse(objLogic, "FIRST", ""));
			Assert.Equal("UID02185A", Browse(objLogic, "NEXT", "UID02186A"));
			Assert.Equal("UID02187A", Browse(objLogic, "PREV", "UID02186A"));
			Assert.Equal("UID02185A", Browse(objLogic, "LAST", ""));
		}

		[Fact]
		public void AnEmptyTableAnswersDataBlankAndCancelStillEnds()
		{
			// With every ZNTHEMEM row deleted, FIRST and LAST answer DataBlank while CANCEL still
			// ends Verified.
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create("DELETE FROM ZNTHEMEM"), "ADMIN");
			Assert.Equal("UID_CODE:DataBlank", Browse(objLogic, "FIRST", ""));
			Assert.Equal("UID_CODE:DataBlank", Browse(objLogic, "LAST", ""));
			UID02185AE objEntity = Retrieve(objLogic, "CANCEL", "");
			Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
		}

		[Fact]
		public void LooksUpOneColumnOrAnyOfSeveral()
		{
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create(), "ADMIN");
			// Only UID02187A has a TABLE_NAME containing "UPRG".
			Assert.Equal("UID02187A", Retrieve(objLogic, "LOOKUP", "", "TABLE_NAME", "UPRG").UID_CODE);
			// The ';' list, including the empty item before its first ';', matches a row when any
			// listed column contains "THEME_N".
			Assert.Equal("UID02186A", Retrieve(objLogic, "LOOKUP", "", ";ZNTHEMEM.THEME_CODE;ZNTHEMEM.COLUMN_NAME", "THEME_N").UID_CODE);
			// A lookup that matches nothing leaves UID_CODE blank and raises no exception.
			UID02185AE objEntity = Retrieve(objLogic, "LOOKUP", "", "TABLE_NAME", "NOWHERE");
			Assert.Equal("", objEntity.UID_CODE + Errors(objEntity));
		}

		[Fact]
		public void TheRestrictedUserSeesOnlyRowsOfItsSecurityCode()
		{
			// CLERK sees only HQ rows, so LAST is UID02186A rather than UID02187A, and NEXT from
			// there gives DataEOF.
			UID02185AM objClerk = ZZDatabase.Logic(ZZDatabase.Create(), "CLERK");
			Assert.Equal("UID02186A", Browse(objClerk, "LAST", ""));
			Assert.Equal("UID_CODE:DataEOF", Browse(objClerk, "NEXT", "UID02186A"));
			// The UPRG lookup that finds UID02187A for ADMIN gives CLERK no Verified row.
			Assert.NotEqual("Verified", Retrieve(objClerk, "LOOKUP", "", ";ZNTHEMEM.TABLE_NAME", "UPRG").DATA_STATUS_CODE);
		}

		[Fact]
		public void RetrievesTheRecordOfTheKeyFields()
		{
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create(), "ADMIN");
			// The record is retrieved by its full key both with ACTIVETAB and with an empty code,
			// each expected to give COLUMN_W 30.
			foreach(string cCode in new string[] { "ACTIVETAB", "" })
			{
				XEventArgs objEventArgs = new XEventArgs();
				objEventArgs.UDEF_CODE = cCode;
				UID02185AE objEntity = objLogic.Retrieves(objEventArgs, Entity("DEFAULT", "UID02186A", "ZNTHEMEH", "THEME_NAME"));
				Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
				Assert.Equal(30, objEntity.COLUMN_W);
			}
		}

		[Fact]
		public void SearchFiltersTheQueryAndKeysEachRow()
		{
			UID02185AM objLogic = ZZDatabase.Logic(ZZDatabase.Create(), "ADMIN");
			XEventArgs objEventArgs = new XEventArgs();
			// Top 5 leaves room for both matching rows; V1 filters the column named in T1, while
			// V2 has no T2 and is ignored.
			objEventArgs.Top = 5;
			objEventArgs.Data["T1"] = "ZNTHEMEM.TABLE_NAME";
			objEventArgs.Data["V1"] = "ZNTHEME";
			objEventArgs.Data["V2"] = "skipped without its column";
			Wxf objWxf = objLogic.Search(objEventArgs, new UID02185AE()).Wxf;
			Assert.Equal(2, objWxf.Rows.Count);
			// Each result row carries PK_DATA equal to that of an entity built from the row's key.
			Assert.Equal(Entity("DEFAULT", "UID02186A", "ZNTHEMEH", "THEME_NAME").PK_DATA, objWxf.Rows[1].getValue("PK_DATA"));
			Assert.Equal("30", objWxf.Rows[1].getValue("COLUMN_W"));

			// With Top 0 the same search is expected to return exactly one row.
			objEventArgs.Top = 0;
			Assert.Single(objLogic.Search(objEventArgs, new UID02185AE()).Wxf.Rows);
		}
	}
}
