using Android.Content.PM;
using SiProven.Droid.FrameWork;
using Xunit;

namespace SiProven.Tests.Rules
{
    /// <summary>The permission answers the launch (128) and the disclosure (129) go on with.</summary>
    public class LoginRules
    {
        [Fact]
        public void PermissionsCountAsGrantedOnlyWhenAnsweredAndAllGranted()
        {
            Assert.True(PermissionUtils.CheckGrantedPermissions(new[] { Permission.Granted, Permission.Granted, Permission.Granted }));
            Assert.False(PermissionUtils.CheckGrantedPermissions(new[] { Permission.Granted, Permission.Denied, Permission.Granted }));
            // No answers count as not granted, as does a null array.
            Assert.False(PermissionUtils.CheckGrantedPermissions(new Permission[0]));
            Assert.False(PermissionUtils.CheckGrantedPermissions(null));
        }
    }
}
