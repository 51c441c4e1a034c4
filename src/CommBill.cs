namespace telberix
{
	/// <summary>
	/// 单据通信记录: what every transport does to the tables once a bill is sent or a receipt
	/// arrives.
	/// </summary>
	public class CommBill
	{
		/// <summary>
		/// The apply table of a document kind: CHECK_OUT Ciq_Out_Apl, CHECK_IN Ciq_In_Apl,
		/// CHECK_PACK Ciq_Pack_Apl; "" for any other kind.
		/// </summary>
		public static string getApplyTable(string strDocKind)
		{
			if (strDocKind.Equals("CHECK_OUT"))
				return "Ciq_Out_Apl";
			if (strDocKind.Equals("CHECK_IN"))
				return "Ciq_In_Apl";
			if (strDocKind.Equals("CHECK_PACK"))
				return "Ciq_Pack_Apl";
			return "";
		}

		public static string getModuleID(string strDocKind)
		{
			if (strDocKind.Equals("CHECK_OUT"))
				return "module10";
			if (strDocKind.Equals("CHECK_IN"))
				return "module11";
			if (strDocKind.Equals("CHECK_PACK"))
				return "module12";
			return "";
		}

		/// <summary>
		/// A sent bill leaves the outbox, its apply row gets SendFlag 2 and Comm_SendBillList
		/// counts it for its registration number in this month.
		/// </summary>
		public static void MarkSent(com.ms.wfc.data.Command stmt, string strDocKind, string strInvNo)
		{
			stmt.setCommandText("DELETE FROM COMM_INFOSMTPPOP3 WHERE BUSINESSID = ? AND BusinessDocKind = ?");
			stmt.executeUpdate(new object[] { strInvNo, strDocKind });
			string strTable = getApplyTable(strDocKind);
			if (strTable.Equals(""))
				return;
			stmt.setCommandText("UPDATE " + strTable + " SET SendFlag = 2 WHERE Inv_no = ?");
			stmt.executeUpdate(new object[] { strInvNo });
			stmt.setCommandText("SELECT " + (strDocKind.Equals("CHECK_PACK") ? "decl_reg_no" : "Reg_no") + " FROM " + strTable + " WHERE Inv_no = ?");
			com.ms.wfc.data.Recordset rtst = stmt.execute(new object[] { strInvNo });
			string strRegNo = rtst.getEOF() ? "" : GlobalFunc.getCorrectValue(rtst.getField(0).getString());
			rtst.close();
			stmt.setCommandText("INSERT INTO Comm_SendBillList (reg_no, Apl_Date, inv_no) VALUES (?, ?, ?)");
			stmt.executeUpdate(new object[] { strRegNo, System.DateTime.Now.ToString("yyyy-MM"), strInvNo });
		}

		/// <summary>
		/// Stores the declaration number the platform gave a bill on its apply row.
		/// </summary>
		public static void SaveDeclNo(com.ms.wfc.data.Command stmt, string strInvNo, string strDocKind, string strDeclNo)
		{
			string strTable = getApplyTable(strDocKind);
			if (strTable.Equals(""))
				return;
			stmt.setCommandText("UPDATE " + strTable + " SET Decl_no = ? WHERE Inv_no = ?");
			stmt.executeUpdate(new object[] { strDeclNo, strInvNo });
		}

		/// <summary>
		/// Stores one receipt in Comm_Receipt; false when it cannot be stored.
		/// </summary>
		public static bool SaveReceipt(com.ms.wfc.data.Command stmt, string strDeclNo, string strCodes, string strDate, string strGetNo, string strDetails)
		{
			try
			{
				stmt.setCommandText("INSERT INTO Comm_Receipt (DECL_NO, RECEIPT_CODES, RECEIPT_DATE, DECL_GET_NO, RECEIPT_DETAILS) VALUES (?, ?, ?, ?, ?)");
				stmt.executeUpdate(new object[] { strDeclNo, strCodes, strDate, strGetNo, strDetails });
				return true;
			}
			catch (com.ms.wfc.data.AdoException e)
			{
				System.Console.WriteLine(e.ToString());
				return false;
			}
		}
	}
}
