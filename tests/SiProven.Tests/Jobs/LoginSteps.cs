using System;
using System.Text.RegularExpressions;
using Android.App;
using Android.Content;
using Android.Widget;
using SiProven.Droid.FrameWork;
using Xunit;
using AndroidPhone = Android.StandIn.Phone;

namespace SiProven.Tests.Jobs
{
    public sealed partial class PhoneFixture
    {
        /// <summary>A string of the app's resources, as the app shows it.</summary>
        public string ResString(int resId)
        {
            return AndroidPhone.Application.GetString(resId);
        }

        /// <summary>The error shown on an edit field of the screen (null when none).</summary>
        public string FieldError(int id)
        {
            return AndroidPhone.Run(() => AndroidPhone.CurrentActivity.FindViewById<TextView>(id).Error);
        }

        /// <summary>The id of the view that has the focus (0 when none).</summary>
        public int FocusedId => AndroidPhone.Run(() => AndroidPhone.CurrentActivity?.CurrentFocus?.Id ?? 0);

        /// <summary>Whether the alarm of that receiver and request code is armed: its PendingIntent still lives.</summary>
        public bool IsAlarmArmed(Type receiver, int requestCode)
        {
            Context context = AndroidPhone.Application;
            return PendingIntent.GetBroadcast(context, requestCode, new Intent(context, receiver), PendingIntentFlags.NoCreate) != null;
        }

        /// <summary>The row number of the list row that shows that text ("[N] \"text\"" on the screen).</summary>
        public int RowWithText(string screen, string text)
        {
            Match row = Regex.Match(screen, @"\[(\d+)\] """ + Regex.Escape(text) + @"""");
            Assert.True(row.Success, "no row \"" + text + "\" on the screen");
            return int.Parse(row.Groups[1].Value);
        }

        /// <summary>
        /// From whatever the walk left: closes screens and dialogs back to Main, starts the app when it is
        /// closed, and logs in as campo1 when the login form shows.
        /// </summary>
        public void ToMainAsCampo1()
        {
            for (int i = 0; i < 8 && !(Screen == "MainActivity" && Cls_Login.IsLogged && AndroidPhone.Run(Device.ScreenText.TopDialog) == null); i++)
            {
                if (AndroidPhone.PendingPermissions != null)
                {
                    Do("grant");
                }
                else if (Screen == null)
                {
                    Do("launch");
                }
                else if (Screen == "LoginActivity")
                {
                    LogIn("campo1", "campo123");
                }
                else
                {
                    Do("back");
                }
            }
            Assert.Equal("MainActivity", Screen);
        }
    }
}
