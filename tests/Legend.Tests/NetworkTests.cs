using System.Text;
using g.utils;
using Xunit;

namespace Legend.Tests
{
	public class NetworkTests
	{
		[Fact]
		public void LargePacketBodiesSurviveTheGameCompression()
		{
			byte[] body = Encoding.UTF8.GetBytes(new string('x', 600) + "end");
			byte[] packed = GCompressUtil.Compress(body);
			Assert.True(packed.Length < body.Length);
			Assert.Equal(body, GCompressUtil.DecompressBytes(packed));
		}
	}
}
