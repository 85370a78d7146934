using Fenmenia.PXI.Maestro.UI.Common;
using Xunit;

namespace Tests
{
    public class CommonTests
    {
        [Fact]
        public void Probe()
        {
            Assert.Equal(1, (int)AFBOOL.True);
        }
    }
}
