/*
 * Records when the monitor and sync jobs were last started, and decides whether to start them
 * again. Each timestamp is stored as text in one row of the configuracion table, keyed by a
 * Configuracion.EnumConfiguracion value. The timer checks read that row back, compare it with the
 * current time, and when it is missing or old enough they both start the job and write a fresh
 * checkpoint. Checkpoints can also be written directly, with either synchronous or asynchronous
 * database calls.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Database;
using System;
using System.Threading.Tasks;

namespace SiProven.Droid.FrameWork
{
    public abstract class AlarmHelper
    {
        public static DateTime LastMonitorAlarmDate
        {
            get
            {
                return GetLastCheckPointDate(Configuracion.EnumConfiguracion.MonitorAlarm);
            }
        }

        /// <summary>
        /// Does nothing when isFromLogin is true. Otherwise the monitor job runs when no readable
        /// timestamp exists or more than 300 whole seconds have passed. For example, a checkpoint
        /// at 10:00:00 read at 10:06:00 gives 360 and runs. Because of the int cast and strict
        /// comparison, 300.9 seconds gives 300 and does not run. A checkpoint later than the
        /// current clock gives a negative value and also does not run.
        /// </summary>
        public static async System.Threading.Tasks.Task CheckMonitorTimer(bool isFromLogin)
        {
            //Para evitar que se ejecute este metodo al iniciar el app
            if(isFromLogin)
            {
                return;
            }

            DateTime lastMonitorAlarm = LastMonitorAlarmDate;
            // MinValue stands for both a missing row and a value that failed to parse, so either
            // case counts as overdue.
            if (lastMonitorAlarm == DateTime.MinValue)
            {
                // Here the checkpoint is awaited before the job is started, so the stored time is
                // the time the start was requested.
                await CheckPointAsync(EnumTipoAlarma.Monitoreo);
                Job.MonitorJob.StartNow(true, false);
            }
            else if ((int)DateTime.Now.Subtract(lastMonitorAlarm).TotalSeconds > 300)
            {
                await CheckPointAsync(EnumTipoAlarma.Monitoreo);
                Job.MonitorJob.StartNow(true, false);
            }
        }

        public static void MonitorCheckPoint()
        {
            CheckPoint(EnumTipoAlarma.Monitoreo);
        }

        public static void SyncCheckPoint()
        {
            CheckPoint(EnumTipoAlarma.Sincronizacion);
        }

        public static async Task CheckPointAsync(EnumTipoAlarma pTipoAlarma)
        {
            if (pTipoAlarma == EnumTipoAlarma.Monitoreo)
            {
                await SetMonitorAlarmAsync(DateTime.Now);
            }
            if (pTipoAlarma == EnumTipoAlarma.Sincronizacion)
            {
                await SetSyncAlarmAsync(DateTime.Now);
            }
        }

        /// <summary>
        /// Synchronous counterpart of CheckPointAsync, using the blocking connection. Any kind
        /// other than the two handled writes nothing.
        /// </summary>
        public static void CheckPoint(EnumTipoAlarma pTipoAlarma)
        {
            if (pTipoAlarma == EnumTipoAlarma.Monitoreo)
            {
                SetMonitorAlarm(DateTime.Now);
            }
            if (pTipoAlarma == EnumTipoAlarma.Sincronizacion)
            {
                SetSyncAlarm(DateTime.Now);
            }
        }

        /// <summary>
        /// Find returns null when no row has this config_id. A stored string that DateTime.Parse
        /// rejects also yields MinValue rather than an exception.
        /// </summary>
        public static DateTime GetLastCheckPointDate(Configuracion.EnumConfiguracion value)
        {
            Configuracion encontrer = Repository.Instance.Connection.GetConnection().Find<Configuracion>(c => c.config_id == (int)value);

            if (encontrer != null)
            {
                try
                {
                    return DateTime.Parse(encontrer.value);
                }
                catch (Exception ex)
                {
                    return DateTime.MinValue;
                }
            }
            return DateTime.MinValue;
        }

        public static async Task<int> SetMonitorAlarmAsync(DateTime pTime)
        {
            try
            {
                // The value is DateTime.ToString in the current culture, which
                // GetLastCheckPointDate reads back with DateTime.Parse. InsertOrReplace on the
                // config_id primary key keeps a single row per setting. Any exception is swallowed
                // and reported as 0 rows.
                return await Repository.Instance.Connection.InsertOrReplaceAsync(new Configuracion() { config_id = (int)Configuracion.EnumConfiguracion.MonitorAlarm, value = pTime.ToString() });
            }
            catch
            {
                return 0;
            }
        }

        public static int SetMonitorAlarm(DateTime pTime)
        {
            try
            {
                return Repository.Instance.Connection.GetConnection().
                    InsertOrReplace(new Configuracion()
                    {
                        config_id = (int)Configuracion.EnumConfiguracion.MonitorAlarm,
                        value = pTime.ToString()
                    });
            }
            catch
            {
                return 0;
            }
        }

        public static DateTime LastSyncAlarmDate
        {
            get
            {
                return GetLastCheckPointDate(Configuracion.EnumConfiguracion.SyncAlarm);
            }
        }

        private static async Task<int> SetSyncAlarmAsync(DateTime pTime)
        {
            try
            {
                return await Repository.Instance.Connection.InsertOrReplaceAsync(new Configuracion() { config_id = (int)Configuracion.EnumConfiguracion.SyncAlarm, value = pTime.ToString() });
            }
            catch
            {
                return 0;
            }
        }

        private static int SetSyncAlarm(DateTime pTime)
        {
            try
            {
                return Repository.Instance.Connection.GetConnection().
                    InsertOrReplace(new Configuracion()
                    {
                        config_id = (int)Configuracion.EnumConfiguracion.SyncAlarm,
                        value = pTime.ToString()
                    });

            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Same pattern as CheckMonitorTimer, with a 900 second threshold. Here the job is started
        /// before the checkpoint is written.
        /// </summary>
        public static async System.Threading.Tasks.Task CheckSyncTimer(bool isFromLogin)
        {

            //Para evitar que se ejecute este metodo al iniciar el app
            if (isFromLogin)
            {
                return;
            }

            DateTime lastSyncAlarm = LastSyncAlarmDate;

            if (lastSyncAlarm == DateTime.MinValue)
            {
                Job.SyncJob.StartNow(true, false);
                await CheckPointAsync(EnumTipoAlarma.Sincronizacion);
            }
            else if (
                (int)DateTime.Now.Subtract(lastSyncAlarm).TotalSeconds >
                    900
                )
            {
                Job.SyncJob.StartNow(true, false);
                await CheckPointAsync(EnumTipoAlarma.Sincronizacion);
            }
        }
    }
}
