using Xunit;

namespace TalvaVio.Tests
{
    public class IntroJobsTests
    {
        [Fact]
        public void FirstPageShowsTitleAndPrivacyConsiderationsOpensAndGoesBack()
        {
            var run = new AppRun("http://127.0.0.1:9");

            Assert.Contains("Online self-assessment and individual wait time prediction", run.Screen);
            Assert.Contains("Get started", run.Screen);

            run.Tap("Privacy considerations");
            Assert.Contains("PrivacyConsiderationsPage", run.Screen);

            run.Do("back");
            Assert.Contains("LanguagePage", run.Screen);
        }
    }
}
