/*
 * Builds SQLite statement text for the app's local database: activity and task lists, process
 * lists per client and chain, point-of-sale lookups, check-in and check-out updates, answer
 * upserts and cleanup statements. Every method only returns a string; running it is up to the
 * caller. Values are written straight into the text, with free text passed through EscapeLiteral
 * and coordinates through Cls_Utils.SanitizeLocationInput. The list queries read
 * Cls_Login.CuadrillaId when the string is built, so the logged-in crew must be set first. The
 * ProcessInActivity family shares one pattern: client-wide processes come back only when the chain
 * has none of its own.
 */
using System;
using Android.Content;
using Android.Locations;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.FrameWork
{
    /// <summary>
    /// Declared abstract so it is never instantiated; every member is static.
    /// </summary>
    public abstract class QueryDispatcher
    {
        /*
         * Listado de actividades donde autorizada = 4 (aceptación forzada)
        */
        public static string ActivityToForce(int? actividad_id)
        {
            // The select list matches ActivityTaskList's. In the search column each part goes
            // through COALESCE because in SQLite a NULL operand makes the whole || chain NULL. The
            // LEFT JOIN on servicios leaves s.descripcion NULL for activities without a service,
            // so the CASE falls back to nombre_tarea. The INNER JOINs drop any activity missing
            // its point of sale, chain, state, crew or municipality.
            string querySelect = $"SELECT " +
                $"a.actividad_id, a.procesos, a.sync, a.actividad_server_id, a.is_local, " +
                $"a.is_tarea, a.fecha_planeada, pv.calle, pv.sucursal, CASE WHEN s.descripcion IS NULL THEN a.nombre_tarea ELSE s.descripcion END AS descripcion, " +
                $"c.nombre, a.autorizada, a.nombre_tarea, a.cuadrilla_id, cu.nombre as 'cuadrilla_nombre', " +
                $"COALESCE(pv.calle, '') || ' ' || COALESCE(pv.colonia, '') || ' ' || COALESCE(pv.codigo_postal, '') || ' ' ||  COALESCE(pv.sucursal, '') || ' ' || COALESCE(c.nombre, '')  || ' ' || COALESCE(e.nombre, '') || ' ' || COALESCE(m.nombre, '') AS 'search' " +
                $"FROM actividad a " +
                $"INNER JOIN punto_venta pv ON a.punto_venta_id = pv.punto_venta_id " +
                $"LEFT JOIN servicios s ON a.servicio_id = s.servicio_id " +
                $"INNER JOIN cadena c ON c.cadena_id = pv.cadena_id " +
                $"INNER JOIN estados e ON pv.estado_id = e.estado_id " +
                $"INNER JOIN cuadrilla cu ON cu.cuadrilla_id = a.cuadrilla_id " +
                $"INNER JOIN municipios m ON pv.municipio_id = m.municipio_id " +
                $"WHERE a.status = {(int)Status.Activo} AND a.autorizada = {(int)Finalizada.FORZADA} ";

            // Both null and -1 mean nothing is excluded; passing 17 appends "AND a.actividad_id !=
            // 17".
            if (actividad_id != null && actividad_id != -1)
                querySelect += $"AND a.actividad_id != {actividad_id} ";

            // Limits rows to the crew of the current login, read at the moment this string is
            // built.
            querySelect += $"AND a.cuadrilla_id = {Cls_Login.CuadrillaId} ";

            // date() reduces fecha_planeada to its date part so rows order newest first by day.
            querySelect += "ORDER BY date(a.fecha_planeada) DESC";

            return querySelect;
        }

        /// <summary>
        /// IsTarea null means tasks and activities alike; act of -1 means no single-activity
        /// filter. The current date filters only in the Todas branch and for tasks in the other
        /// branches.
        /// </summary>
        public static string ActivityTaskList(DateTime current, MainActivity.FilterStatus status, bool? IsTarea, int act = -1)
        {
            string querySelect = $"SELECT " +
                $"a.actividad_id, a.procesos, a.sync, a.actividad_server_id, a.is_local, " +
                $"a.is_tarea, a.fecha_planeada, pv.calle, pv.sucursal, CASE WHEN s.descripcion IS NULL THEN a.nombre_tarea ELSE s.descripcion END AS descripcion, " +
                $"c.nombre, a.autorizada, a.nombre_tarea, a.cuadrilla_id, cu.nombre as 'cuadrilla_nombre', " +
                $"COALESCE(pv.calle, '') || ' ' || COALESCE(pv.colonia, '') || ' ' || COALESCE(pv.codigo_postal, '') || ' ' ||  COALESCE(pv.sucursal, '') || ' ' || COALESCE(c.nombre, '')  || ' ' || COALESCE(e.nombre, '') || ' ' || COALESCE(m.nombre, '') AS 'search' " +
                $"FROM actividad a " +
                $"INNER JOIN punto_venta pv ON a.punto_venta_id = pv.punto_venta_id " +
                $"LEFT JOIN servicios s ON a.servicio_id = s.servicio_id " +
                $"INNER JOIN cadena c ON c.cadena_id = pv.cadena_id " +
                $"INNER JOIN estados e ON pv.estado_id = e.estado_id " +
                $"INNER JOIN cuadrilla cu ON cu.cuadrilla_id = a.cuadrilla_id " +
                $"INNER JOIN municipios m ON pv.municipio_id = m.municipio_id " +
                $"WHERE a.status = {(int)Status.Activo} ";

            // true becomes is_tarea = 1 and false becomes 0; null adds nothing.
            if (IsTarea != null)
                querySelect += $"AND a.is_tarea = {(IsTarea.Value ? 1 : 0)} ";

            querySelect += $"AND a.cuadrilla_id = {Cls_Login.CuadrillaId} ";

            switch (status)
            {
                // A null IsTarea (no kind filter above) takes the activities' rules here and in the
                // NoReportada branch, as the task cutoff below does.
                case MainActivity.FilterStatus.Todas:
                    // In Todas, tasks get everything planned from today on by the device clock.
                    // Other rows must hold exactly the yyyy-MM-dd text of current, compared as
                    // stored text without date(). This branch adds neither the act filter nor an
                    // ORDER BY.
                    querySelect += IsTarea == true
                        ? "AND date(a.fecha_planeada) >= date('now') "
                        : $"AND a.fecha_planeada = '{current.ToString("yyyy-MM-dd")}' ";
                    break;
                default:
                    // For non-task rows NoReportada keeps rows planned before today that are not
                    // already marked forced. For tasks it adds nothing here, and statuses other
                    // than Todas and NoReportada skip this block.
                    if (status == MainActivity.FilterStatus.NoReportada)
                        querySelect += IsTarea == true
                            ? string.Empty
                            : $"AND a.autorizada != {(int)Finalizada.FORZADA} AND date(a.fecha_planeada) < date('now') ";

                    // Applies to every status except Todas.
                    if (act != -1)
                        querySelect += $"AND a.actividad_id = {act} ";

                    // Tasks are cut off at the given date rather than at today, with date() on
                    // both sides.
                    if (IsTarea != null && IsTarea.Value)
                        querySelect += $"AND date(a.fecha_planeada) >= date('{current.ToString("yyyy-MM-dd")}') ";

                    querySelect += "ORDER BY date(a.fecha_planeada) DESC";
                    break;
            }

            return querySelect;
        }

        /// <summary>
        /// Keeps only monitor rows whose date falls within the last month from now.
        /// </summary>
        public static string MonitorCleaner => $"DELETE FROM monitor WHERE date(fecha) < date('now', '-1 month')";
        /// <summary>
        /// Deletes rows whose sync equals the numeric value of Status.Activo; PendingsCleaner uses
        /// the same rule.
        /// </summary>
        public static string ErrorsCleaner => $"DELETE FROM errors WHERE sync = {(int)Status.Activo}";
        public static string PendingsCleaner => $"DELETE FROM pendings WHERE sync = {(int)Status.Activo}";
        /// <summary>
        /// VACUUM rebuilds the database file to reclaim the space freed by the deletes. SQLite
        /// refuses it inside an open transaction.
        /// </summary>
        public static string Vacuum => $"VACUUM";

        public static string ProcessInActivity(int cliente_id, int cadena_id)
        {
            // The first half returns client-wide rows (cadena_id NULL) tagged 0, but only when the
            // subquery finds no active non-template row for that chain. The second half returns
            // the chain's own rows tagged 1, templates included. Example with client 5 and chain
            // 3: if chain 3 has two active non-template processes, only those come back, tagged 1.
            // If it has none, the client-wide rows come back tagged 0, plus any chain-3 templates
            // tagged 1. The ORDER BY sorts the whole union.
            string query = $"SELECT *, 0 FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id IS NULL AND status = {(int)Status.Activo} " +
                $"AND(SELECT COUNT(*) FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id = {cadena_id} AND status = 1 AND is_plantilla = 0) <= 0 " +
                $"UNION ALL " +
                $"SELECT *, 1 FROM proceso_pdv WHERE cliente_id = {cliente_id} " +
                $"AND cadena_id = {cadena_id} AND status = {(int)Status.Activo} " +
                $"ORDER BY proceso_pdv.is_tarea ASC";

            return query;
        }

        public static string ProcessInActivity(int cliente_id, int cadena_id, bool isTarea)
        {
            // Same fallback as the overload above, with the is_tarea filter applied to both halves
            // and to the counting subquery.
            int tarea = isTarea ? 1 : 0;

            string query = $"SELECT *, 0 FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id IS NULL AND is_tarea = {tarea} AND status = {(int)Status.Activo} " +
                $"AND(SELECT COUNT(*) FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id = {cadena_id} AND is_tarea = {tarea} AND status = 1 AND is_plantilla = 0) <= 0 " +
                $"UNION ALL " +
                $"SELECT *, 1 FROM proceso_pdv WHERE cliente_id = {cliente_id} " +
                $"AND cadena_id = {cadena_id} AND is_tarea = {tarea} AND status = {(int)Status.Activo} " +
                $"ORDER BY proceso_pdv.is_tarea ASC";

            return query;
        }

        public static string ProcessInActivity(int cliente_id, int cadena_id, bool isTarea, bool isNoPlaneada)
        {
            // Planned activities get only non-exception processes. Unplanned activities also
            // accept is_excepcion = 1 but still exclude NULL or other values. Tasks take task
            // processes whatever their exception flag, and isNoPlaneada is ignored when isTarea is
            // true.
            string extraSql = string.Empty;
            if (!isTarea && !isNoPlaneada)
                extraSql = "AND is_excepcion = 0 AND is_tarea = 0";
            else if (!isTarea && isNoPlaneada)
                extraSql = "AND (is_excepcion = 0 OR is_excepcion = 1) AND is_tarea = 0";
            else if (isTarea)
                extraSql = "AND is_tarea = 1";

            // extraSql also goes into the subquery, so the fallback to client-wide rows counts
            // only chain rows of the same kind. Rows come out by is_tarea, then by orden.
            string query = $"SELECT *, 0 FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id IS NULL {extraSql} AND status = {(int)Status.Activo} " +
                $"AND (SELECT COUNT(*) FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id = {cadena_id} {extraSql} AND status = 1 AND is_plantilla = 0) <= 0 " +
                $"UNION ALL " +
                $"SELECT *, 1 FROM proceso_pdv WHERE cliente_id = {cliente_id} " +
                $"AND cadena_id = {cadena_id} {extraSql} " +
                $"AND status = {(int)Status.Activo} " +
                $"ORDER BY proceso_pdv.is_tarea ASC, proceso_pdv.orden ASC";

            return query;
        }

        public static string ProcessTemplateInActivity(int cliente_id, int cadena_id, bool isTarea, bool isNoPlaneada)
        {
            // Same kind filter as the four-argument ProcessInActivity.
            string extraSql = string.Empty;
            if (!isTarea && !isNoPlaneada)
                extraSql = "AND is_excepcion = 0 AND is_tarea = 0";
            else if (!isTarea && isNoPlaneada)
                extraSql = "AND (is_excepcion = 0 OR is_excepcion = 1) AND is_tarea = 0";
            else if (isTarea)
                extraSql = "AND is_tarea = 1";

            // Template-only form of the fallback: client-wide templates are returned only when the
            // chain has no active template of the requested kind.
            string query = $"SELECT *, 0 FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id IS NULL {extraSql} AND status = {(int)Status.Activo} AND is_plantilla = 1 " +
                $"AND (SELECT COUNT(*) FROM proceso_pdv WHERE cliente_id = {cliente_id} AND cadena_id = {cadena_id} {extraSql} AND status = 1 AND is_plantilla = 1) <= 0 " +
                $"UNION ALL " +
                $"SELECT *, 1 FROM proceso_pdv WHERE cliente_id = {cliente_id} " +
                $"AND cadena_id = {cadena_id} {extraSql} " +
                $"AND status = {(int)Status.Activo} " +
                $"AND is_plantilla = 1 ORDER BY proceso_pdv.is_tarea ASC, proceso_pdv.orden ASC";

            return query;
        }

        /// <summary>
        /// procesos is a comma-separated id list placed verbatim inside IN(...). A null or empty
        /// value yields "IN()", which SQLite accepts and which matches no row.
        /// </summary>
        public static string ProcessInActivity(string procesos)
        {
            if (string.IsNullOrEmpty(procesos))
                procesos = string.Empty;

            string query = $"SELECT * FROM proceso_pdv pdv WHERE pdv.proceso_id IN({procesos}) " +
                $"AND pdv.status = {(int)Status.Activo} " +
                $"ORDER BY pdv.is_tarea ASC, pdv.orden ASC";

            return query;
        }

        /// <summary>
        /// Returns the client and chain ids, the values the ProcessInActivity overloads take, using
        /// an implicit join through punto_venta.
        /// </summary>
        public static string ActivityInfo(int activity_id) =>
            $"SELECT a.actividad_id, a.cliente_id, a.punto_venta_id, p.cadena_id FROM actividad AS a, punto_venta AS p " +
            $"WHERE a.punto_venta_id = p.punto_venta_id AND a.actividad_id = {activity_id}";

        public static string PDVS(int? punto_venta_id = null)
        {
            // The search text here also includes punto_venta_clave. The crew filter goes through
            // the point of sale's client, so only points whose client belongs to the logged-in
            // crew appear.
            string query = $"SELECT pv.punto_venta_id, pv.calle, pv.sucursal, c.nombre AS 'nombre_cadena', e.nombre AS 'nombre_estado', m.nombre AS 'nombre_municipio', " +
                $"COALESCE(pv.calle, '') || ' ' || COALESCE(pv.colonia, '') || ' ' || COALESCE(pv.codigo_postal, '') || ' ' ||  COALESCE(pv.sucursal, '') || ' ' || COALESCE(c.nombre, '')  || ' ' || COALESCE(e.nombre, '') || ' ' || COALESCE(m.nombre, '') || ' ' || COALESCE(pv.punto_venta_clave, '') AS 'search' " +
                $"FROM punto_venta pv " +
                $"INNER JOIN cadena c ON c.cadena_id = pv.cadena_id " +
                $"INNER JOIN estados e ON pv.estado_id = e.estado_id " +
                $"INNER JOIN municipios m ON pv.municipio_id = m.municipio_id " +
                $"INNER JOIN cliente cl ON cl.cliente_id = pv.cliente_id WHERE pv.status = {(int)Status.Activo} AND cl.cuadrilla_id = " + Cls_Login.CuadrillaId + " ";

            // With an id, narrows the result to that one point of sale.
            if (punto_venta_id != null)
                query += $"AND pv.punto_venta_id = {punto_venta_id}";

            return query;
        }

        public static string CheckInInfo(bool IsStatic, int activity_id, int pdv_id)
        {
            // The static form reads only the point of sale and ignores activity_id. The other form
            // reads the activity row with its point's coordinates and ignores pdv_id.
            if (IsStatic)
            {
                return $"SELECT pv.latitude, pv.longitude, pv.calle, pv.sucursal, c.nombre " +
                    $"FROM punto_venta pv " +
                    $"INNER JOIN cadena c ON c.cadena_id = pv.cadena_id " +
                    $"WHERE pv.punto_venta_id = {pdv_id}";
            }
            else
            {
                return $"SELECT a.*, pv.latitude, pv.longitude, pv.calle, pv.sucursal, c.nombre, CASE WHEN s.descripcion IS NULL THEN a.nombre_tarea ELSE s.descripcion END AS descripcion " +
                    $"FROM actividad a " +
                    $"INNER JOIN punto_venta pv ON a.punto_venta_id = pv.punto_venta_id " +
                    $"LEFT JOIN servicios s ON a.servicio_id = s.servicio_id " +
                    $"INNER JOIN cadena c ON c.cadena_id = pv.cadena_id " +
                    $"WHERE a.actividad_id = {activity_id}";
            }
        }

        public static string ServicesPDV(PuntoVenta punto_venta = null)
        {
            // Without a point of sale, every active service is listed; with one, only that point's
            // client's services.
            string query = $"SELECT * FROM servicios WHERE status = {(int)Status.Activo} ";

            if (punto_venta != null)
                query += "AND cliente_id = " + punto_venta.cliente_id;

            return query;
        }

        public static string CheckIn(string dateString, Location location, int activity_id, int indicator)
        {
            // location must not be null because its Latitude and Longitude are read. dateString is
            // placed inside quotes as given.
            string query = string.Format("UPDATE actividad SET fecha_real_inicio = '{0}', latitude_check_in = {1}, longitude_check_in = {2}, indicator = {3} WHERE actividad_id = {4}",
                dateString, Cls_Utils.SanitizeLocationInput(location.Latitude), Cls_Utils.SanitizeLocationInput(location.Longitude), indicator, activity_id);

            return query;
        }

        public static string CheckOut(string dateString, Location position, int activity_id, int indicator, string motivo = null)
        {
            // Check-out always sets completed = 1 and autorizada to the FORZADA value. Slot {5} is
            // empty unless motivo has text; then it also sets motivo and is_rechazo_cuadrilla = 1.
            // For example, "it's" is stored through the literal 'it''s'.
            string query = string.Format("UPDATE actividad SET fecha_real_final = '{0}', " +
                "latitude_check_out = {1}, longitude_check_out = {2}, indicator = {3}, completed = 1, " +
                "autorizada = {4}{5} " +
                "WHERE actividad_id = {6}",
                dateString,
                Cls_Utils.SanitizeLocationInput(position.Latitude), Cls_Utils.SanitizeLocationInput(position.Longitude),
                indicator, (int)Finalizada.FORZADA,
                string.IsNullOrEmpty(motivo) ? "" : string.Format(", motivo = '{0}', is_rechazo_cuadrilla = 1 ", EscapeLiteral(motivo)),
                activity_id);

            return query;
        }

        public static string UpdateActivityInfo(ActividadInfo info)
        {
            // Overwrites the authorization, both dates and all four coordinates in one statement;
            // the dates are quoted as given.
            string query = string.Format($"UPDATE actividad SET autorizada = {info.autorizada}, " +
                $"fecha_real_inicio = '{info.fechaCheckIn}', fecha_real_final = '{info.fechaCheckOut}', " +
                $"latitude_check_in = {Cls_Utils.SanitizeLocationInput((double)info.latitudeCheckIn)}, longitude_check_in = {Cls_Utils.SanitizeLocationInput((double)info.longitudeCheckIn)}, " +
                $"latitude_check_out = {Cls_Utils.SanitizeLocationInput((double)info.latitudeCheckOut)}, longitude_check_out = {Cls_Utils.SanitizeLocationInput((double)info.longitudeCheckOut)} " +
                $"WHERE actividad_id = {info.actividad_id}");

            return query;
        }

        public static string UpdateRespuesta(int actividad_id, int pregunta_id, string valor, int proceso_id)
        {
            // INSERT OR REPLACE turns a repeated answer into a replacement only if the table has a
            // matching unique constraint; otherwise each call adds a row. A null valor stays null
            // in EscapeLiteral, which string.Format writes as nothing, so the stored literal is
            // ''.
            string query = string.Format("INSERT OR REPLACE INTO respuesta (actividad_id, pregunta_id, proceso_id, resp_str) VALUES({0}, {1}, {2}, '{3}')", actividad_id, pregunta_id, proceso_id, EscapeLiteral(valor));

            return query;
        }

        public static string UpdateActivityToReported(int activity_id)
        {
            // Marks the activity as forced and sets sync to the Sincronizado.SI value in one
            // statement.
            string query = string.Format("UPDATE actividad SET autorizada = {0}, sync = {1} WHERE actividad_id = {2}", (int)Finalizada.FORZADA, (int)Sincronizado.SI, activity_id);

            return query;
        }

        /// <summary>
        /// Doubles each single quote so the text can sit inside a '...' SQL literal; null is
        /// returned as null.
        /// </summary>
        private static string EscapeLiteral(string value) => value?.Replace("'", "''");
    }
}
