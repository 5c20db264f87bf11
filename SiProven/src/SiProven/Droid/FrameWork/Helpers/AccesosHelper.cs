using System;
using System.Threading.Tasks;
using SiProven.Droid.Database;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Extensions;

namespace SiProven.Droid.FrameWork.Helpers
{
    /// <summary>
    /// The users who have signed in on this device (table acceso, by user name). A user name
    /// without a row signs in as a first access.
    /// </summary>
    public static class AccesosHelper
    {
        /// <summary>
        /// The stored access of that user name, or null.
        /// </summary>
        public static async Task<Acceso> GetAccess(string username)
        {
            if (string.IsNullOrEmpty(username))
                return null;
            return await Repository.Instance.Connection.FindAsync<Acceso>(username);
        }

        public static async Task<bool> CurrentUserHasAccess()
        {
            return await GetAccess(Cls_Login.UserName) != null;
        }

        /// <summary>
        /// A user whose session comes from an earlier version has no access row; it is created
        /// from the session.
        /// </summary>
        public static async Task GenerateAccessForPreviousUser()
        {
            if (!Cls_Login.IsLogged || string.IsNullOrEmpty(Cls_Login.UserName))
                return;
            if (await GetAccess(Cls_Login.UserName) == null)
                await Save(Cls_Login.UserName, Cls_Login.UserId);
        }

        /// <summary>
        /// Records the login of the session's user name (written just before by the login), once
        /// a day or when the user id changed. A user name without a row keeps none: the main
        /// screen then generates it and runs the first full sync.
        /// </summary>
        public static void UpdateLastAccessIfNeeded(User user)
        {
            string username = Cls_Login.UserName;
            if (user == null || string.IsNullOrEmpty(username))
                return;

            // Done before the login goes on: Main reads it (CurrentUserHasAccess) as it starts.
            var access = Repository.Instance.Connection.FindAsync<Acceso>(username).Result;
            if (access != null && (access.user_id != user.user_id || !IsToday(access.fecha)))
                Save(username, user.user_id).Wait();
        }

        private static Task Save(string username, int userId)
        {
            return Repository.Instance.Connection.InsertOrReplaceAsync(new Acceso
            {
                username = username,
                user_id = userId,
                fecha = DateTime.Now.ToStandardFormat()
            });
        }

        private static bool IsToday(string fecha)
        {
            return DateTime.TryParse(fecha, out DateTime date) && date.Date == DateTime.Now.Date;
        }
    }
}
