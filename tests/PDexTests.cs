/*
 * Tests how CommPDexHttp reads platform answers, that AsunderFactory returns null for an object of
 * another type, and a full send, receive and confirm cycle against the HTTP server Env starts on
 * port 8095. ParseResponseMsg fills _ResultCode, _ResultDetail and _ResultContent from the Result
 * document. It returns true for code 0000 and false for 1001. Printed lines pass through
 * PrintMessageOut to Sink.Add, so the tests can check them in a list.
 */
using System.Linq;
using telberix;
using Xunit;

namespace Tests
{
	public class PDexParseTests
	{
		public PDexParseTests()
		{
			Env.Init();
		}

		private static string Answer(string code, string type = "<Receipt_Type>1</Receipt_Type>")
		{
			// The type argument holds the Receipt_Type element, and passing "" leaves it out.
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
			// PrintMessageOut is given the sink and the method name "Add", so each printed line
			// ends up in the printed list.
			http._PrintMessageOut = new PrintMessageOut(new Sink(printed), "Add");
			Assert.False(http.ParseResponseMsg(Answer("0000", "")));
			// Without Receipt_Type, parsing fails before the code is read, so _ResultCode stays
			// empty.
			Assert.Equal("", http._ResultCode);
			Assert.False(http.ParseResponseMsg("<Result><Header>"));
			Assert.Contains("没有平台回执类型\r\n", printed);
			// The first printed line is the missing-type message, and the second comes from
			// loading the malformed XML.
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
		public AsunderTests()
		{
			Env.Init();
		}

		[Fact]
		public void ObjectOfAnotherTypeGivesNull()
		{
			Assert.Null(AsunderFactory.AsunderBill(new object(), "4419"));
		}
	}
}

namespace Tests
{
	public class PDexHttpTests
	{
		private readonly System.Collections.Generic.List<string> printed = new System.Collections.Generic.List<string>();

		public PDexHttpTests()
		{
			Env.Init();
		}

		private CommPDexHttp Client()
		{
			// xUnit creates a new instance for each test, so the printed list starts empty every
			// time.
			return new CommPDexHttp { _PrintMessageOut = new PrintMessageOut(new PDexParseTests.Sink(printed), "Add") };
		}

		[Fact]
		public void InitNeedsTheIniAndAPassword()
		{
			// Passing null deletes PDexHttp.ini for the call. Both a missing ini and an empty
			// PassWord_Valid make init return false.
			Env.WithFile(System.IO.Path.Combine(Env.Dir, "telberix", "PDexHttp.ini"), null, () => Assert.False(Client().init()));
			Env.WithFile(System.IO.Path.Combine(Env.Dir, "telberix", "Reg.ini"), "[RegInfo]\r\nCorpCode=3700000001\r\nPassWord_Valid=\r\n", () => Assert.False(Client().init()));
		}

		[Fact]
		public void InitPrintsTheUrlsWithThePasswordMasked()
		{
			Assert.True(Client().init());
			// The send URL is printed first, with the password masked, and three printed lines
			// carry the masked password.
			Assert.Equal("发送地址:http://127.0.0.1:8095/pdex/sendMessage?UserName=3700000001&Password=******\r\n", printed[0]);
			Assert.Equal(3, printed.Count(p => p.Contains("Password=******")));
		}

		[Fact]
		public void MessageIsSentReceivedAndConfirmed()
		{
			var http = Client();
			Assert.True(http.init());
			// The received message carries the sent content, and its SN is used to confirm it.
			// After that, the next receive no longer parses as success.
			Assert.True(http.ParseResponseMsg(http.SendData(new PDexMessage { _XmlContent = "<DECL>报检</DECL>" })));
			Assert.True(http.ParseResponseMsg(http.ReceiveData(new PDexMessage())));
			Assert.Equal("<DECL>报检</DECL>", http._ResultContent.InnerText);
			string sn = http._ResultContent.OwnerDocument.SelectSingleNode("Result/Header/SN").InnerText;
			Assert.True(http.ParseResponseMsg(http.Confirm(new PDexMessage { _SN = sn })));
			Assert.False(http.ParseResponseMsg(http.ReceiveData(new PDexMessage())));
		}

		[Fact]
		public void WrongPasswordGivesAnotherCode()
		{
			Env.WithFile(System.IO.Path.Combine(Env.Dir, "telberix", "Reg.ini"), "[RegInfo]\r\nCorpCode=3700000001\r\nPassWord_Valid=wrong\r\n", () =>
			{
				var http = Client();
				Assert.True(http.init());
				Assert.False(http.ParseResponseMsg(http.SendData(new PDexMessage { _XmlContent = "x" })));
				// The server answers a wrong password with code 1001, which ParseResponseMsg keeps
				// while returning false.
				Assert.Equal("1001", http._ResultCode);
			});
		}
	}
}
