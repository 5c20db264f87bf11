/*
 * Provides one shared SQLite database, siproven.db3, for the whole app. The first read of Instance
 * runs the constructor, which opens the async connection lazily and creates the tables. Callers
 * read with GetAll, write with InsertAll, Execute or the InsertOrReplaceAll helpers, and call
 * Commit to force a WAL checkpoint. GetUniqueId hands out temporary activity ids that no stored
 * Actividad or ProcesoActividad row is using.
 */
using Android.Database.Sqlite;

using SiProVen.Shared.Entities;

using SiProVen.Shared.Requests;

using SiProven.Droid;

using SiProVen.Shared.Entities;

using SQLite;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SiProven.Droid.Database
{
	public sealed class Repository
	{
		private SQLiteAsyncConnection _connection;
		public SQLiteAsyncConnection Connection
		{
			get
			{
				if (_connection == null)
				{
					// Opened lazily on first access. SQLite-net's lock serialises calls made from
					// several threads (FullMutex would skip it, and an insert could read another
					// thread's new id). The last argument makes SQLite-net store DateTime values as ticks.
					_connection = new SQLiteAsyncConnection(Path, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, true);
					_connection.ExecuteAsync("PRAGMA journal_mode=WAL");
				}
				return _connection;
			}
			set
			{
				_connection = value;
			}
		}

		public SQLiteConnectionWithLock ConcurrentConnection
		{
			get
			{
				return Connection.GetConnection();
			}
		}

		public async Task<string> Commit()
		{
			try
			{
				// The checkpoint copies the WAL contents into the main database file; any error
				// yields null.
				return await Connection.ExecuteScalarAsync<string>("PRAGMA wal_checkpoint;");
			}
			catch (Exception)
			{
				return null;
			}
		}

		public string StatusMessage { get; set; }

		// Thread-safe singleton
		private static readonly Lazy<Repository> lazy = new Lazy<Repository>(() =>
		new Repository());

		public static Repository Instance
		{
			get { return lazy.Value; }
		}

		private Repository()
		{
			Connect();
			// Each table is created in turn before Instance returns, so callers find the tables in
			// place.
			Create();
		}

		public static string Path
		{
			get
			{
				return FileAccessHelper.GetLocalFilePath("siproven.db3");
			}
		}

		public void Connect()
		{
		}

		/// <summary>
		/// All items share one transaction, so a throwing insert rolls back every row written
		/// before it; the result sums the rows each call reports.
		/// </summary>
		public static int InsertOrReplaceAll(SQLiteConnection connection, IEnumerable objects)
		{
			int rowCount = 0;
			connection.RunInTransaction(() =>
			{
				foreach (var item in objects)
					rowCount += connection.InsertOrReplace(item);
			});
			return rowCount;
		}

		/// <summary>
		/// Runs on a worker thread and blocks there until the transaction ends, so the count is
		/// final when the task completes.
		/// </summary>
		public Task<int> InsertOrReplaceAllAsync(IEnumerable objects)
		{
			return Task.Factory.StartNew(() =>
					 {
						 int rowCount = 0;
						 Connection.RunInTransactionAsync((connection) =>
							{
								foreach (var item in objects)
									rowCount += connection.InsertOrReplace(item);
							}).Wait();
						 return rowCount;
					 });
		}

		public void Create()
		{
			try
			{
				// Each call is waited on before the next; the first failure skips the remaining
				// tables and is swallowed.
				Connection.CreateTableAsync<Cuadrilla>().Wait();
				Connection.CreateTableAsync<Cliente>().Wait();
				Connection.CreateTableAsync<Actividad>().Wait();
				Connection.CreateTableAsync<Archivo>().Wait();
				Connection.CreateTableAsync<Cadena>().Wait();
				Connection.CreateTableAsync<PuntoVenta>().Wait();
				Connection.CreateTableAsync<Estado>().Wait();
				Connection.CreateTableAsync<Municipio>().Wait();
				Connection.CreateTableAsync<Monitor>().Wait();
				Connection.CreateTableAsync<ProcesoPDV>().Wait();
				Connection.CreateTableAsync<Pregunta>().Wait();
				Connection.CreateTableAsync<Opcion>().Wait();
				Connection.CreateTableAsync<Respuesta>().Wait();
				Connection.CreateTableAsync<RespuestaOpcion>().Wait();
				Connection.CreateTableAsync<ArchivoActividad>().Wait();
				Connection.CreateTableAsync<ProcesoActividad>().Wait();
				Connection.CreateTableAsync<Operacion>().Wait();
				Connection.CreateTableAsync<Servicio>().Wait();
				Connection.CreateTableAsync<PhotoRequest>().Wait();
				Connection.CreateTableAsync<ErrorRequest>().Wait();
				Connection.CreateTableAsync<SetActivityRequest>().Wait();
				Connection.CreateTableAsync<FrameWork.Configuracion>().Wait();
				Connection.CreateTableAsync<Imagen>().Wait();
				Connection.CreateTableAsync<Acceso>().Wait();
				Connection.CreateTableAsync<ActividadActual>().Wait();
				Connection.CreateTableAsync<Descarga>().Wait();
				Connection.CreateTableAsync<Catalogo>().Wait();
			}
			catch { }
		}

		public async Task<int> InsertAll<T>(List<T> items)
		{
			try
			{
				// The true argument wraps the batch in a transaction; 0 is returned both for an
				// empty list and on any error.
				return await Connection.InsertAllAsync(items, true);
			}
			catch
			{
				return 0;
			}
		}

		public async Task<int> Execute(string query, params object[] args)
		{
			try
			{
				// Goes through the singleton, which is this same object.
				return await Instance.Connection.ExecuteAsync(query, args);
			}
			catch
			{
				return 0;
			}
		}

		public Task<List<T>> GetAll<T>() where T : new()
		{
			return Connection.Table<T>().ToListAsync();
		}

		public Task<List<T>> GetAll<T>(Expression<Func<T, bool>> predicate) where T : new()
		{
			return Connection.Table<T>().Where(predicate).ToListAsync();
		}

		/// <summary>
		/// With no activities the id is 150000. Otherwise it is MAX(actividad_id) plus 150000,
		/// stepping on by 150000 while the id is taken: with a max of 200 it tries 150200, then
		/// 300200, and so on.
		/// </summary>
		public async Task<int> GetUniqueId()
		{
			if (await Connection.Table<Actividad>().CountAsync() == 0)
			{
				return 150000;
			}
			else
			{
				int finalId = int.MinValue;
				int tmpId = int.MinValue;

				while (finalId == int.MinValue)
				{
					var id = await Connection.ExecuteScalarAsync<int>("SELECT MAX(actividad_id) FROM actividad");

					if (tmpId == int.MinValue)
					{
						tmpId = id + 150000;
					}
					else
					{
						tmpId += 150000;
					}

					if (await IsActivityTmpIdFree(tmpId))
					{
						finalId = tmpId;
						break;
					}
				}

				SiProVen.Log(global::SiProVen.Shared.Application.EnumLogLevel.Info, $"Nuevo ID Temporal asignado: {finalId}");

				return finalId;
			}
		}

		public async Task<bool> IsActivityTmpIdFree(int tmpId)
		{
			// An id counts as free only if neither an Actividad nor any ProcesoActividad row uses
			// it.
			var actividad = await Connection.FindAsync<Actividad>(a => a.actividad_id == tmpId);

			var procesoActividad = await Connection.Table<ProcesoActividad>().Where(pa => pa.actividad_id == tmpId).ToListAsync();

			return actividad == null && procesoActividad.Count == 0;
		}
	}
}
