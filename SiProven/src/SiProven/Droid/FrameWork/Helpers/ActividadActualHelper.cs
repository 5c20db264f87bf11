using System.Threading.Tasks;
using SiProven.Droid.Database;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.FrameWork.Helpers
{
    /// <summary>
    /// The activity the crew is checked in at, kept as the single row of actividad_actual; -1
    /// means none.
    /// </summary>
    public static class ActividadActualHelper
    {
        private const int RowId = 1;

        /// <summary>
        /// Blocks until the row is read; safe on the UI thread because the connection's work runs
        /// on the thread pool.
        /// </summary>
        public static int GetCurrentActivity()
        {
            try
            {
                var task = Repository.Instance.Connection.FindAsync<ActividadActual>(RowId);
                task.Wait();
                return task.Result?.actividad_id ?? -1;
            }
            catch
            {
                return -1;
            }
        }

        public static async Task<int> GetCurrentActivityAsync()
        {
            var row = await Repository.Instance.Connection.FindAsync<ActividadActual>(RowId);
            return row?.actividad_id ?? -1;
        }

        public static Task SetCurrentActivity(int actividad_id)
        {
            return Repository.Instance.Connection.InsertOrReplaceAsync(new ActividadActual
            {
                actividad_actual_id = RowId,
                actividad_id = actividad_id
            });
        }

        public static Task RemoveCurrentActivity()
        {
            return Repository.Instance.Connection.DeleteAsync<ActividadActual>(RowId);
        }

        /// <summary>
        /// Earlier versions kept the current activity in the preference SiProVen_CheckInActivity.
        /// A value found there becomes the current activity (unless one is already set) and the
        /// preference is removed.
        /// </summary>
        public static async Task CheckPreviousVersionsAlreadyStart()
        {
            int previous = AppPreferences.Instance.CheckInActivity;
            if (previous == -1)
                return;

            if (await GetCurrentActivityAsync() == -1)
                await SetCurrentActivity(previous);
            AppPreferences.Instance.RemoveCheckInActivity();
        }
    }
}
