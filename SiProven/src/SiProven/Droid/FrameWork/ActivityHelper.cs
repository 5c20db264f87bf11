/*
 * Loads active tasks for a client and point of sale from the local database and keeps only those
 * planned for today or later.
 */
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using SiProven.Droid.Position;
using System;
using System.Collections.Generic;
using System.Linq;
using SiProven.Droid.Database;
using System.Threading.Tasks;
using System.Globalization;

namespace SiProven.Droid.FrameWork
{
    public class ActivityHelper
    {
        public static async Task<List<Actividad>> GetTasks(
            int? _cliente_id = null, 
            int? _punto_venta_id = null,
            SiProven.Droid.Position.Position currentPosition = null)
        {
            // Only the task flag, status and the two ids are filtered by the query. The date
            // filter runs in memory on the loaded list and compares today's midnight with the
            // parsed planned value. A task planned at 09:00 today is kept, one at 23:00 yesterday
            // is dropped, and a null or unparsable date throws.
            return (await Repository.Instance.Connection
                .Table<Actividad>()
                  .Where(v =>
                  v.cliente_id == _cliente_id
                  && v.is_tarea == 1
                  && v.punto_venta_id == _punto_venta_id
                  && v.status == 1)
                  .ToListAsync()).Where(a=> DateTime.Compare(DateTime.Now.Date,/*Solo compara dias*/DateTime.Parse(a.fecha_planeada,null,System.Globalization.DateTimeStyles.RoundtripKind))<=0).ToList();
        }
    }
}
