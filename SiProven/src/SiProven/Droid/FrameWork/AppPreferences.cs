/*
 * Gives one shared access point to the app's default Android shared preferences. It exposes the
 * signed-in user, an inactive flag and the checked-in activity, all as individual keys. Reads go
 * through Preferences and writes through a fresh Editor committed with Apply. The check-in label
 * is built from an Actividad row looked up in the database.
 */
using Android.Content;
using Android.Preferences;
using SiProven.Droid.Database;
using SiProVen.Shared.Entities;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using SiProVen.Shared.Application;

namespace SiProven.Droid.FrameWork
{
    public sealed class AppPreferences
    {
        #region "Singletone"

        static readonly Lazy<AppPreferences> lazy = new Lazy<AppPreferences>(() =>
        {
            return new AppPreferences();
        });

        public static AppPreferences Instance
        {
            get { return lazy.Value; }
        }
        #endregion

        AppPreferences()
        {

        }

        /// <summary>
        /// Guarda y recupera de Preferences
        /// </summary>
        /// <value>The preferences.</value>
        public ISharedPreferences Preferences
        {
            get
            {
                // The preferences object is fetched again on every access rather than cached.
                return PreferenceManager.GetDefaultSharedPreferences(SiProVen.Current.ApplicationContext);
            }
        }

        /// <summary>
        /// Every access creates a new editor. Calls chained in one expression commit together on
        /// Apply, while separate uses of Editor are separate edits.
        /// </summary>
        public ISharedPreferencesEditor Editor { get { return this.Preferences.Edit(); } }

        public User CurrentUser
        {
            get
            {

                var p = this.Preferences;
                // Built from separate keys on each read. A missing key gives 0 or an empty name,
                // and stored booleans become 1 or 0 on the User.
                return new User()
                {
                    user_id = p.GetInt("_UserId", 0),
                    user_real_name = p.GetString("_UserRealName", string.Empty),
                    cuadrilla_id = p.GetInt("_CuadrillaId", 0),
                    is_supervisor = p.GetBoolean("_IsSupervisor", false) ? 1 : 0,
                    debug = p.GetBoolean("_DebugMode", false) ? 1 : 0,
                };
            }
        }

        /// <summary>
        /// An int is read directly. A DateTime is read as a string and parsed, giving MinValue when
        /// the key is missing or unparseable. Any other type returns default(T).
        /// </summary>
        public T Get<T>(string key, T defVal = default(T)) where T : struct
        {
            if (typeof(T) == typeof(int))
                return (T)(object)Preferences.GetInt(key, (int)(object)defVal);
            else if (typeof(T) == typeof(string))
                return (T)(object)Preferences.GetString(key, (string)(object)defVal);
            else if (typeof(T) == typeof(DateTime))
            {
                try
                {
                    return (T)(object)DateTime.Parse(Preferences.GetString(key, string.Empty));
                }
                catch (Exception ex)
                {
                    return (T)(object)DateTime.MinValue;
                }
            }

            return default(T);
        }

        public void ActivateUser()
        {
            // Removing the key gives the same reading as false, because IsUserInactive defaults to
            // false.
            Editor.Remove("_IsUserInactive").Apply();
        }

        public void InactivateUser()
        {
            Editor.PutBoolean("_IsUserInactive", true).Apply();
        }

        public bool IsUserInactive
        {
            get
            {
                return this.Preferences.GetBoolean("_IsUserInactive", false);
            }
        }


        public async System.Threading.Tasks.Task SaveCheckInActivity(int activity_id)
        {
            Actividad actividad = await Repository.Instance.Connection
                .FindAsync<Actividad>(a => a.actividad_id == activity_id);

            // Both keys are written in one Apply. The label is the activity id, " - ", then its
            // planned date as dd/MM/yyyy. When no Actividad matches, the label is empty but the id
            // is still stored.
            Editor.PutInt("SiProVen_CheckInActivity", activity_id)
                .PutString("_CheckInActivityLabel", actividad != null ?
                string.Format("{0} - {1}", actividad.actividad_id, Cls_Utilities.ParseTo<string>(actividad.fecha_planeada, "dd/MM/yyyy"))
                : string.Empty)
                .Apply();
        }

        public void RemoveCheckInActivity()
        {
            Editor.Remove("SiProVen_CheckInActivity").Apply();
        }

        public int CheckInActivity
        {
            get
            {
                // -1 means no activity is checked in, including after RemoveCheckInActivity.
                return Preferences.GetInt("SiProVen_CheckInActivity", -1);
            }
        }
    }
}
