using Xunit;

namespace NetCheck.Tests
{
    public class PlaceholderTests
    {
        [Fact]
        public void Builds() { Assert.True(true); }
    }
}
