/*
 * Maps the configuracion SQLite table, which holds one text value per integer setting id, as named
 * by EnumConfiguracion.
 */
using SQLite;

namespace SiProven.Droid.FrameWork
{
    [Table("configuracion")]
    public class Configuracion
    {
        #region ENUMS

        public enum EnumConfiguracion
        {
            MonitorAlarm = 1,
            SyncAlarm = 2
        }

        #endregion

        /// <summary>
        /// As the primary key, this lets InsertOrReplace overwrite the existing row for a setting
        /// instead of adding another one.
        /// </summary>
        [PrimaryKey]
        public int config_id { get; set; }

        public string value { get; set; }
    }
}
