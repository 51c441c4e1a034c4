namespace telberix
{
	/// <summary>
	/// 通信接口: what the data exchange dialog calls on every transport.
	/// </summary>
	public interface CommInterface
	{
		int InitComm();
		int SendData();
		int ReceiveData();
		int ClearComm();
		string Get_strRspCount();
		bool bGetSendTypeState();
	}

	/// <summary>
	/// 单据拆分接口: implemented by the splitters of the AsunderBill assembly.
	/// </summary>
	public interface AsunderInterface
	{
		void AsunderBillInfo(object objBill);
	}
}
