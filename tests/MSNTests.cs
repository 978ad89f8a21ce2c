using System;
using EPControl;
using EPMSN;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EPMSN.Tests
{
	public class MSNTests
	{
		[Fact]
		public void DescribesItselfToTheDesigner()
		{
			MSN objMSN = new MSN();
			Assert.Equal("MSN", objMSN.StaticTypeName);
			Assert.Equal("MSN Messenger", objMSN.StaticDescription);
			Assert.Equal("Performers", objMSN.StaticCategory);
			Assert.Equal(17, objMSN.ImageIcon.Width);
			Assert.Equal(20, objMSN.ImageIcon.Height);
		}
	}
}
