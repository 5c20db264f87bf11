using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using SiProven.Droid.Database;
using SiProVen.Shared.Entities;

namespace SiProven.Tests.Jobs
{
    /// <summary>
    /// Steps of the visit jobs: an open work day with the crew's visits, finding a row by its text,
    /// the check-in photo, the obligatory survey of a visit, and the app's rows of a visit.
    /// </summary>
    public sealed partial class PhoneFixture
    {
        public const double VisitLat = 25.6866, VisitLon = -100.3161;

        /// <summary>
        /// Back to Main, then through Tools as a user: starts the work day when it is not started
        /// and synchronises when the database holds no visits yet.
        /// </summary>
        public void OpenWorkDayWithVisits()
        {
            for (int i = 0; i < 6 && Screen != "MainActivity"; i++)
            {
                Do("back");
            }
            Do("location on", $"gps {VisitLat} {VisitLon}");
            bool dayStarted = SiProven.Droid.SiProVen.Current.IsDayInitialized() != null;
            bool hasVisits = Repository.Instance.Connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM actividad").Result > 0;
            if (dayStarted && hasVisits)
            {
                return;
            }
            Do("menu mnuSettings");
            if (!dayStarted)
            {
                Do("item recycler 0", "wait 2");
            }
            if (Repository.Instance.Connection.ExecuteScalarAsync<int>("SELECT COUNT(*) FROM actividad").Result == 0)
            {
                Do("item recycler 2", "button positive", "wait 3", "button positive");
            }
            Do("back");
        }

        /// <summary>The index of the first list row showing TEXT (optionally after the date header UNDER).</summary>
        public static int RowOf(string screen, string text, string under = null)
        {
            bool inGroup = under == null;
            foreach (string line in screen.Split('\n'))
            {
                Match m = Regex.Match(line, @"^\s+\[(\d+)\] (.*)$");
                if (!m.Success)
                {
                    continue;
                }
                string row = m.Groups[2].Value;
                if (under != null && Regex.IsMatch(row, @"^""\d\d/\d\d/\d{4}""$"))
                {
                    inGroup = row.Contains(under);
                }
                else if (inGroup && row.Contains("\"" + text))
                {
                    return int.Parse(m.Groups[1].Value);
                }
            }
            return -1;
        }

        /// <summary>From Main: opens the visit row showing BRANCH ("Chain - Branch") in the list of today's visits.</summary>
        public string OpenVisit(string branch)
        {
            Do("check rdoUnreportedPDV", "check rdoAllPDVs");
            string screen = Do("screen");
            return Do("item recycler " + RowOf(screen, branch));
        }

        /// <summary>From Main: opens the visit row BRANCH under the planned date DATE (dd/MM/yyyy).</summary>
        public string OpenPlannedVisit(string branch, string date)
        {
            Do("check rdoUnreportedPDV", "check rdoPDVsSchedule");
            string screen = Do("screen");
            return Do("item recycler " + RowOf(screen, branch, date));
        }

        /// <summary>A small PNG the camera answers with.</summary>
        public string PhotoFile()
        {
            string path = Path.Combine(Folder, "visit.png");
            if (!File.Exists(path))
            {
                File.WriteAllBytes(path, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg=="));
            }
            return path;
        }

        /// <summary>On the check-in screen of a pending visit: check-in with the photo; ends on its processes.</summary>
        public string CheckInWithPhoto()
        {
            return Do("tap btnCheckIn", "tap btnPhoto", "camera " + PhotoFile(), "button positive");
        }

        /// <summary>
        /// On the process list: opens the obligatory "Auditoría de anaquel" and answers its
        /// obligatory questions (number, yes/no, list), then finishes it and returns to the list.
        /// </summary>
        public string FinishAuditSurvey()
        {
            string list = Do("screen");
            string survey = Do("item recycler " + RowOf(list, "Auditoría de anaquel"));
            string text = Do("itemtype recycler " + RowOf(survey, "Frentes de producto") + " texto 5",
                "item recycler " + RowOf(survey, "¿Hay exhibidor adicional?") + " rdbNo",
                "item recycler " + RowOf(survey, "Estado del anaquel") + " btnAction", "choose 1", "button positive");
            string confirm = Do("tap encuesta_btn_finalizar");
            text += confirm + Do(confirm.Contains("negative \"OK\"") ? "button negative" : "button positive");
            if (Screen == "EncuestaTareaActivity")
            {
                text += Do("button positive");
            }
            if (Screen == "EncuestaTareaActivity")
            {
                text += Do("back");
            }
            return text;
        }

        public Actividad Visit(int id)
        {
            return Repository.Instance.Connection.QueryAsync<Actividad>("SELECT * FROM actividad WHERE actividad_id = ?", id).Result.Single();
        }

        public int CurrentVisit => SiProven.Droid.FrameWork.Helpers.ActividadActualHelper.GetCurrentActivity();
    }
}
