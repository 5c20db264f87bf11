using System;
using System.Collections.Generic;
using System.Linq;
using SiProVen.Shared.Application.Expressions;
using SiProVen.Shared.Extensions;
using SQLite;

namespace SiProVen.Shared.Entities
{
    /// <summary>
    /// A question of a process, table pregunta. The columns come from the server; the [Ignore]
    /// members hold the survey's working state (answer, saved row, options, images, rules).
    /// tipo_respuesta_id is the numeric value of <see cref="Type"/>; 16 is the free-text comment
    /// row the survey adds at the top of obligatory processes and is shown as Alfanumerico.
    /// </summary>
    [Table("pregunta")]
    public class Pregunta
    {
        /// <summary>Answer kinds; the value is tipo_respuesta_id and the survey's view type.</summary>
        public enum Type
        {
            Alfanumerico = 1,
            Numerico = 2,
            SiNo = 3,
            ListaDesplegable = 4,
            ListaDesplegablePredictiva = 5,
            Catalogo = 6,
            Foto = 7,
            Firma = 8,
            Separador = 9,
            ArchivoDescargable = 10,
            FechaHora = 11,
            Fecha = 12,
            Scan = 13,
            Formula = 14,
            SubirArchivo = 15,
            SubirFotoCarrete = 17,
            Aviso = 18,
            Galeria = 19
        }

        public const int Comentario = 16;

        [PrimaryKey]
        public int? pregunta_id { get; set; }
        public int proceso_id { get; set; }
        public int status { get; set; }
        public int orden { get; set; }
        public string nombre { get; set; }
        public int tipo_respuesta_id { get; set; }
        public int? rango_del { get; set; }
        public int? rango_al { get; set; }
        /// <summary>Arithmetic formula (Formula questions) or enable/disable rules (other types).</summary>
        public string formula { get; set; }
        /// <summary>Value a yes answer contributes to formulas.</summary>
        public string operacion { get; set; }
        public string filename { get; set; }
        public int? catalogo_id { get; set; }
        public int? padre_id { get; set; }
        public int is_obligatorio { get; set; }
        public int is_multiple { get; set; }
        public int is_excepcion { get; set; }
        public Archivo.Status opened_status { get; set; }
        /// <summary>Shown and answerable (dependency rules turn it off); saved, and only enabled answers are uploaded.</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>1 while the working answer is an option id chosen from a list.</summary>
        [Ignore]
        public int is_list { get; set; }

        /// <summary>The working answer.</summary>
        [Ignore]
        public string Respuesta { get; set; }

        /// <summary>The saved answer row, null until saved.</summary>
        [Ignore]
        public Respuesta Sender { get; set; }

        [Ignore]
        public List<Opcion> Opciones { get; set; }

        [Ignore]
        public List<Imagen> Imagenes { get; set; } = new List<Imagen>();

        /// <summary>Enable/disable rules parsed from formula.</summary>
        [Ignore]
        public Expression Expression { get; set; }

        /// <summary>Question ids a Formula question reads.</summary>
        [Ignore]
        public List<int> FormulaIds { get; set; } = new List<int>();

        /// <summary>Positions of the Formula questions that read this question.</summary>
        [Ignore]
        public List<int> FormulaIndexs { get; set; } = new List<int>();

        [Ignore]
        public bool IsInFormula { get; set; }

        [Ignore]
        public bool IsError { get; set; }

        [Ignore]
        public string ErrorString { get; set; }

        /// <summary>Date and position of a photo answer, kept until the answer row exists.</summary>
        internal string PhotoFecha { get; private set; }
        internal double PhotoLatitude { get; private set; }
        internal double PhotoLongitude { get; private set; }

        public Type TipoRespuesta => tipo_respuesta_id == Comentario ? Type.Alfanumerico : (Type)tipo_respuesta_id;

        public bool IsList => is_list == 1;

        public bool IsMultiple => is_multiple == 1;

        public bool IsException => is_excepcion == 1;

        public bool IsObligatorio => is_obligatorio == 1;

        public bool IsCatalogo => TipoRespuesta == Type.Catalogo;

        /// <summary>Options are loaded by pregunta_id: lists, and numeric exceptions.</summary>
        public bool HasOptions => TipoRespuesta == Type.ListaDesplegable || TipoRespuesta == Type.ListaDesplegablePredictiva
            || (TipoRespuesta == Type.Numerico && IsException);

        /// <summary>A non-formula question whose formula holds enable/disable rules.</summary>
        public bool HasDependencies => TipoRespuesta != Type.Formula && !string.IsNullOrWhiteSpace(formula);

        public bool IsDependency => HasDependencies;

        /// <summary>Rules are present and parsed into <see cref="Expression"/>.</summary>
        public bool HasFormula => HasDependencies && Expression != null;

        /// <summary>Types whose empty answer can fail validation.</summary>
        public bool IsValidable => TipoRespuesta != Type.Separador && TipoRespuesta != Type.Aviso
            && TipoRespuesta != Type.Formula && TipoRespuesta != Type.ArchivoDescargable;

        /// <summary>The answer is a file the app created (photo, signature).</summary>
        public bool IsFile => TipoRespuesta == Type.Foto || TipoRespuesta == Type.Firma;

        /// <summary>The answer is a file uploaded through UploadPhoto instead of inline.</summary>
        public bool IsMedia => TipoRespuesta == Type.Foto || TipoRespuesta == Type.Firma
            || TipoRespuesta == Type.SubirArchivo || TipoRespuesta == Type.SubirFotoCarrete;

        public List<Imagen> ImagenesValidas => (Imagenes ?? new List<Imagen>()).Where(i => !i.se_elimina).ToList();

        /// <summary>
        /// The working answer; for a gallery the number of images kept ("" when none).
        /// </summary>
        public string GetAnswer()
        {
            if (TipoRespuesta == Type.Galeria)
            {
                var count = ImagenesValidas.Count;
                return count > 0 ? count.ToString() : string.Empty;
            }
            return Respuesta ?? string.Empty;
        }

        /// <summary>Sets the working answer and, once saved, the saved row's text too.</summary>
        public void SetAnswer(string value)
        {
            Respuesta = value;
            if (Sender != null)
            {
                Sender.resp_str = value;
            }
        }

        /// <summary>
        /// Sets a photo answer and stamps it with the position's Date and Location
        /// (Latitude/Longitude), the app's Position type.
        /// </summary>
        public void SetAnswerPhoto(string path, dynamic position)
        {
            DateTime date = position.Date;
            var location = position.Location;
            PhotoFecha = date.ToStandardFormat();
            PhotoLatitude = location == null ? 0d : (double)location.Latitude;
            PhotoLongitude = location == null ? 0d : (double)location.Longitude;
            SetAnswer(path);
            if (Sender != null)
            {
                Sender.fecha = PhotoFecha;
                Sender.latitude = PhotoLatitude;
                Sender.longitude = PhotoLongitude;
            }
        }

        public void Error(bool isError, string message = null)
        {
            IsError = isError;
            ErrorString = isError ? message : null;
        }

        /// <summary>
        /// Marks or clears the error; resMessage is an app string resource id (-1 = none), which
        /// the shared library cannot resolve, so no text is kept.
        /// </summary>
        public void Error(bool isError, int resMessage)
        {
            Error(isError, null);
        }

        /// <summary>
        /// Evaluates a Formula question's formula with the values of the questions it reads
        /// (see <see cref="ExpressionToken"/> for the syntax). Returns int (or long) when every
        /// operand is a whole number and nothing is divided, otherwise double.
        /// </summary>
        public static object UpdateFormula(string formula, List<FormulaToken> tokens)
        {
            return FormulaEvaluator.Evaluate(formula, tokens);
        }
    }
}
