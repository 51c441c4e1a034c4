/*
 * One outgoing message: Base64 content, document type, entry number, sequence key.
 */
namespace telberix
{
	public class MsgStruct
	{
		public MsgStruct()
		{
		}

		public string strXml;//接受数据

		public string EntNo;

		public string SeqNo;

		public string DocType;
	} //MsgStruct
}
