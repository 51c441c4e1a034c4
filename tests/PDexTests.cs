using telberix;
using Xunit;

namespace Tests
{
	public class PDexParseTests
	{
		private static string Answer(string code, string type = "<Receipt_Type>1</Receipt_Type>")
		{
			return "<Result><Header>" + type + "<ResultCode>" + code + "</ResultCode><Result_Detail>详情</Result_Detail></Header><Content>内容</Content></Result>";
		}

		[Fact]
		public void SuccessCodeFillsTheResults()
		{
			var http = new CommPDexHttp();
			Assert.True(http.ParseResponseMsg(Answer("0000")));
			Assert.Equal("0000", http._ResultCode);
			Assert.Equal("详情", http._ResultDetail);
			Assert.Equal("内容", http._ResultContent.InnerText);
		}

		[Fact]
		public void OtherCodeFailsButKeepsTheCode()
		{
			var http = new CommPDexHttp();
			Assert.False(http.ParseResponseMsg(Answer("1001")));
			Assert.Equal("1001", http._ResultCode);
		}

		[Fact]
		public void MissingReceiptTypeOrMalformedXmlFails()
		{
			var http = new CommPDexHttp();
			var printed = new System.Collections.Generic.List<string>();
			http._PrintMessageOut = new PrintMessageOut(new Sink(printed), "Add");
			Assert.False(http.ParseResponseMsg(Answer("0000", "")));
			Assert.Equal("", http._ResultCode);
			Assert.False(http.ParseResponseMsg("<Result><Header>"));
			Assert.Contains("没有平台回执类型\r\n", printed);
			Assert.StartsWith("加载Http回应报文异常", printed[1]);
		}

		public class Sink
		{
			private readonly System.Collections.Generic.List<string> lines;
			public Sink(System.Collections.Generic.List<string> lines) { this.lines = lines; }
			public void Add(string line) { lines.Add(line); }
		}
	}

	public class AsunderTests
	{
		[Fact]
		public void ObjectOfAnotherTypeGivesNull()
		{
			Assert.Null(AsunderFactory.AsunderBill(new object(), "4419"));
		}
	}
}
