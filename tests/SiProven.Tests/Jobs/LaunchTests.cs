using Xunit;

namespace SiProven.Tests.Jobs
{
    public partial class JobTests
    {
        [Fact]
        public void S01_LaunchAsksForPermissionsThenShowsTheLoginForm()
        {
            Assert.Contains("permission request: android.permission.CAMERA", phone.Started);
            string screen = phone.Do("grant", "screen");
            Assert.Contains("txtusename", screen);
            Assert.Contains("txtpassword", screen);
            Assert.Contains("loginButton", screen);
            Assert.Contains("versionApp TextView \"1.0\"", screen);
        }

        [Fact]
        public void S02_LoginWithTheSeedUserOpensTheDisclosureThenMain()
        {
            string text = phone.LogIn("campo1", "campo123");
            Assert.Contains("toast: ", text);
            Assert.Contains("[DisclosureActivity", text);
            Assert.Equal("MainActivity", phone.Screen);
        }
    }
}
