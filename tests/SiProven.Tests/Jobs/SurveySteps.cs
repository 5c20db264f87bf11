using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork.Helpers;

namespace SiProven.Tests.Jobs
{
    public sealed partial class PhoneFixture
    {
        /// <summary>A picture the camera and the picker hand back.</summary>
        public string SurveyPhoto
        {
            get
            {
                string file = Path.Combine(Folder, "survey.png");
                if (!File.Exists(file))
                {
                    File.WriteAllBytes(file, Convert.FromBase64String(
                        "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAICAIAAABLbSncAAAAEklEQVR4nGP4z8CAFWEXHbQSACj/P8Fu7N9hAAAAAElFTkSuQmCC"));
                }
                return file;
            }
        }

        public static T SurveyScalar<T>(string sql, params object[] args) => Repository.Instance.Connection.ExecuteScalarAsync<T>(sql, args).Result;

        /// <summary>The index of the first row of the list on screen whose text holds that text, or -1.</summary>
        public static int SurveyRow(string screen, string text)
        {
            Match match = Regex.Matches(screen, @"^\s*\[(\d+)\] (.*)$", RegexOptions.Multiline).Cast<Match>()
                .FirstOrDefault(m => m.Groups[2].Value.Contains(text));
            return match == null ? -1 : int.Parse(match.Groups[1].Value);
        }

        /// <summary>
        /// From wherever the walk is: Main (logging in), a started day (Tools), a current visit (a
        /// synced list, then the check-in with a photo on the Valle visit, whose processes are 1, 2
        /// and 3), then its process list and the survey of that process.
        /// </summary>
        public string OpenSurvey(string process)
        {
            for (int i = 0; i < 6 && Screen != "MainActivity" && Screen != "LoginActivity" && Screen != "ProcesoTareaActivity"; i++)
            {
                Do("back");
            }
            if (Screen == "LoginActivity")
            {
                LogIn("campo1", "campo123");
            }
            Do("location on", "gps 25.676 -100.256");
            if (Screen == "MainActivity")
            {
                if (SiProven.Droid.SiProVen.Current.IsDayInitialized() == null)
                {
                    Do("tap imgLogo", "item recycler 0", "back");
                }
                if (ActividadActualHelper.GetCurrentActivity() <= 0)
                {
                    string list = Do("screen");
                    if (SurveyRow(list, "Super Norte - Valle") < 0)
                    {
                        Do("tap imgLogo", "item recycler 2", "button positive", "wait 2", "button positive", "back");
                        list = Do("screen");
                    }
                    if (SurveyRow(list, "Super Norte - Valle") < 0)
                    {
                        list = Do("tap empty_action");
                    }
                    Do("item recycler " + SurveyRow(list, "Super Norte - Valle"), "tap btnCheckIn", "tap btnPhoto", "camera " + SurveyPhoto, "button positive");
                }
                else
                {
                    Do("menu mnuLastActivity", "tap btnCheckInProcesos");
                }
            }
            string processes = Do("screen");
            return Do("item recycler " + SurveyRow(processes, process));
        }

        /// <summary>The current activity's answer text of that question.</summary>
        public static string SavedAnswer(int pregunta) =>
            SurveyScalar<string>("SELECT resp_str FROM respuesta WHERE pregunta_id = ? AND actividad_id = ?", pregunta, ActividadActualHelper.GetCurrentActivity());
    }
}
