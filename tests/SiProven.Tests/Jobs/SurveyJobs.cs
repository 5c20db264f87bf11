using System.Collections.Generic;
using System.IO;
using System.Linq;
using SiProven.Droid;
using SiProVen.Shared.Entities;
using SiProven.Droid.FrameWork.Helpers;
using Xunit;

namespace SiProven.Tests.Jobs
{
    /// <summary>The survey of a process: open, answer every type, autosave, finish, read-only, media, viewer.</summary>
    public partial class JobTests
    {
        /// <summary>
        /// Read from the current activity, so it only names a visit while a survey is open on one.
        /// </summary>
        private static int Visit => ActividadActualHelper.GetCurrentActivity();

        /// <summary>
        /// Gives 1 once the process is finished on the current visit, and 0 before that.
        /// </summary>
        private static int Complete(int proceso) =>
            PhoneFixture.SurveyScalar<int>("SELECT COUNT(*) FROM proceso_actividad WHERE actividad_id = ? AND proceso_id = ? AND is_complete = 1", Visit, proceso);

        [Fact]
        public void S40_OpenShowsTheCommentFirstThenTheQuestionsInOrderWithTheDependentOneDisabled()
        {
            string text = phone.OpenSurvey("Auditoría de anaquel");
            Assert.Equal("EncuestaTareaActivity", phone.Screen);
            Assert.Contains("toolbar Toolbar \"Auditoría de anaquel\"", text);
            Assert.Contains("[0] \"Comentarios\"", text);
            Assert.Contains("[2] \"Frentes de producto (0 - 50)\"", text);
            Assert.Contains("[14] \"Revisa que los precios estén visibles antes de terminar.\"", text);
            // Row 4 depends on row 3 and stays disabled until row 3 is answered yes.
            Assert.Contains("texto is disabled", phone.Do("itemtype recycler 4 texto x"));
            Assert.Contains("encuesta_btn_finalizar Button \"FINALIZAR\"", text);
        }

        [Fact]
        public void S41_EachAnswerShowsOnItsRowAndTheFormulaFollowsTheQuestionsItNames()
        {
            // Acts on the survey left open: with 20 fronts the formula gives (20 + 0) * 2 = 40.
            Assert.Contains("\"Puntaje del anaquel\" \"40\"", phone.Do("itemtype recycler 2 texto 20"));
            // Yes adds the question's operacion (5) and enables the description.
            Assert.Contains("\"Puntaje del anaquel\" \"45\"", phone.Do("item recycler 3 rdbYes"));
            Assert.Contains("\"Describe el exhibidor adicional\" \"Exhibidor rojo\"", phone.Do("itemtype recycler 4 texto Exhibidor rojo"));
            // Single list: the option's valor (Bueno = 7) goes into SUM{105}.
            Assert.Contains("[2] ( ) \"Malo\"", phone.Do("item recycler 5 btnAction"));
            // (20 + 0) * 2 + 5 + 7 = 52.
            Assert.Contains("\"Puntaje del anaquel\" \"52\"", phone.Do("choose 1", "button positive"));
            // Predictive multiple: the search narrows the rows, select all takes the shown ones.
            Assert.Contains("[3] \"Marca D\"", phone.Do("item recycler 6 btnAction"));
            string search = phone.Do("type search_src_text marca d");
            Assert.DoesNotContain("\"Marca A\"", search);
            // Select all checks only the rows the search left, so Marca D alone is taken.
            Assert.Contains("\"Marcas presentes, Min 1, Máx 3\" \"Marca D\"", phone.Do("check chkSelectAll", "tap btnMultiple"));
            // The exception list of a numeric question.
            Assert.Contains("\"Precio de refresco cola (1 - 100)\" \"Sin existencia\"", phone.Do("item recycler 7 ejemploCarretLiv", "choose 0", "button positive"));
            // Catalogue: the point of sale's reference hides the other region's roots and children.
            string roots = phone.Do("item recycler 8 btnAction");
            Assert.Contains("[1] \"Botanas\"", roots);
            Assert.DoesNotContain("Dulces regionales", roots);
            phone.Do("item recycler 0");
            string children = phone.Do("item recycler 9 btnAction");
            Assert.Contains("[1] \"Agua natural\"", children);
            Assert.DoesNotContain("Agua mineral", children);
            Assert.Contains("\"Producto\" \"Refresco cola\"", phone.Do("item recycler 0"));
            // Deleting the parent empties the chain.
            Assert.Contains("\"Producto\" \"Sin respuesta\"", phone.Do("item recycler 8 deleteButton"));
            // Picks the chain again after the delete, so S42 finds it stored and shown.
            phone.Do("item recycler 8 btnAction", "item recycler 1", "item recycler 9 btnAction", "item recycler 0");
            // A date with a time is stored as dd-MM-yyyy HH:mm:ss, a date alone as dd-MM-yyyy.
            phone.Do("item recycler 11 btnFDateHour", "set datePicker 2027-01-15", "set timePicker 09:30", "button positive");
            phone.Do("item recycler 12 btnFDateHour", "set datePicker 2026-12-01", "button positive");
            Assert.Contains("\"Código de barras del exhibidor\" \"7501055300075\"", phone.Do("item recycler 13 txtBarCode", "scan 7501055300075"));
        }

        [Fact]
        public void S42_BackStoresEveryAnswerAndReopeningShowsThem()
        {
            phone.Do("back");
            Assert.Equal("ProcesoTareaActivity", phone.Screen);
            // Back stores list answers as option ids and a yes as "1".
            Assert.Equal("20", PhoneFixture.SavedAnswer(102));
            Assert.Equal("1", PhoneFixture.SavedAnswer(103));
            Assert.Equal("1002", PhoneFixture.SavedAnswer(105));
            Assert.Equal("1014", PhoneFixture.SavedAnswer(106));
            Assert.Equal("1021", PhoneFixture.SavedAnswer(107));
            Assert.Equal(1, PhoneFixture.SurveyScalar<int>("SELECT is_list FROM respuesta WHERE pregunta_id = 107 AND actividad_id = ?", Visit));
            Assert.Equal("1121", PhoneFixture.SavedAnswer(109));
            Assert.Equal("15-01-2027 09:30:00", PhoneFixture.SavedAnswer(111));
            Assert.Equal("01-12-2026", PhoneFixture.SavedAnswer(112));
            Assert.Equal("7501055300075", PhoneFixture.SavedAnswer(113));
            string text = phone.OpenSurvey("Auditoría de anaquel");
            Assert.Contains("\"Categoría\" \"Botanas\"", text);
            Assert.Contains("\"Producto\" \"Papas\"", text);
            Assert.Contains("\"Puntaje del anaquel\" \"52\"", text);
            // AVG takes the chosen options whose valor is a number: none of them gives 0. (Leaving the
            // survey writes its questions back, so the rows change while it is closed.)
            phone.Do("back");
            PhoneFixture.Sql("UPDATE opcion SET valor = 'n/a' WHERE opcion_id = 1014");
            PhoneFixture.Sql("UPDATE pregunta SET formula = 'AVG{106}' WHERE pregunta_id = 110");
            string average = phone.OpenSurvey("Auditoría de anaquel");
            // Both rows are put back before any assert, so a failing assert cannot leave them
            // changed for later tests.
            phone.Do("back");
            PhoneFixture.Sql("UPDATE opcion SET valor = '1' WHERE opcion_id = 1014");
            PhoneFixture.Sql("UPDATE pregunta SET formula = '({102} + {107}) * 2 + {103} + SUM{105}' WHERE pregunta_id = 110");
            Assert.Contains("\"Puntaje del anaquel\" \"0\"", average);
            // With the formula restored, reopening gives 52 again.
            Assert.Contains("\"Puntaje del anaquel\" \"52\"", phone.OpenSurvey("Auditoría de anaquel"));
        }

        [Fact]
        public void S43_FinishRefusesAnOutOfRangeNumberThenCompletesTheProcess()
        {
            // 60 is above the 0 - 50 range, so finishing is refused and the process stays
            // incomplete.
            phone.Do("itemtype recycler 2 texto 60", "tap encuesta_btn_finalizar");
            string refused = phone.Do("button negative");
            Assert.Contains("\"Frentes de producto (0 - 50)\" \"El valor está fuera del rango permitido\"", refused);
            Assert.Contains("toast: Responde las preguntas obligatorias", refused);
            Assert.Equal(0, Complete(1));
            phone.Do("itemtype recycler 2 texto 20", "tap encuesta_btn_finalizar");
            string finished = phone.Do("button negative", "wait 2");
            Assert.True(finished.Contains("La encuesta se guardó correctamente."), finished);
            Assert.Contains("\"Auditoría de anaquel\" \"Obligatorio · Completo\"", phone.Do("button positive"));
            Assert.Equal("ProcesoTareaActivity", phone.Screen);
            Assert.Equal(1, Complete(1));
            Assert.NotNull(PhoneFixture.SurveyScalar<string>("SELECT fecha_fin FROM proceso_actividad WHERE actividad_id = ? AND proceso_id = 1", Visit));
            // The latest monitor event other than type 1 has to be 4 once the process is finished.
            Assert.Equal(4, PhoneFixture.SurveyScalar<int>("SELECT tipoevento FROM monitor WHERE tipoevento != 1 ORDER BY monitor_id DESC LIMIT 1"));
        }

        [Fact]
        public void S44_PhotoSignatureFilesAndGalleryGoIntoTheAnswersAndOpenInTheViewer()
        {
            string text = phone.OpenSurvey("Evidencia y archivos");
            Assert.Contains("\"Fotos de exhibición, Min 1, Máx 3\" \"Agregar imagen\"", text);
            string pictures = Path.Combine(phone.Folder, "phone", "external", "files", "Pictures");
            // Files are counted before the camera opens. A cancelled shot has to add none, and
            // deleting a photo has to remove its file.
            int before = Directory.GetFiles(pictures).Length;
            phone.Do("item recycler 0 btnAction", "cancel");
            Assert.Equal(before, Directory.GetFiles(pictures).Length);
            phone.Do("item recycler 0 btnAction", "camera " + phone.SurveyPhoto, "wait 1");
            Assert.Equal(before + 1, Directory.GetFiles(pictures).Length);
            Assert.Contains("widget_viewer_imgscr ImageView image " + pictures, phone.Do("item recycler 0 imgPreview"));
            phone.Do("back", "item recycler 0 deleteButton");
            Assert.Equal(before, Directory.GetFiles(pictures).Length);
            phone.Do("item recycler 0 btnAction", "camera " + phone.SurveyPhoto, "wait 1");
            phone.Do("item recycler 1 btnAction");
            Assert.Equal("SignaturePadActivity", phone.Screen);
            phone.Do("draw signature_pad 10,10 50,40 90,20", "tap btnFirmaGuardar", "wait 1");
            Assert.Contains("/Signatures/firma_", phone.Do("item recycler 1 imgPreview"));
            // A signature opens in the viewer on a white background.
            Assert.Equal(Android.Graphics.Color.White, Android.StandIn.Phone.Run(() => Android.StandIn.Phone.CurrentActivity.FindViewById(Resource.Id.widget_viewer_imgscr).StandInBackgroundColor));
            phone.Do("back");
            // Three uploads reach the maximum of 3, which hides the add placeholder. Deleting one
            // brings it back.
            for (int i = 0; i < 3; i++)
            {
                phone.Do("item recycler 2 botonSubir", "camera " + phone.SurveyPhoto, "wait 1");
            }
            Assert.DoesNotContain("\"Agregar imagen\"", phone.Do("screen"));
            phone.Do("longitem Lista 0", "menuitem Borrar");
            Assert.Contains("\"Agregar imagen\"", phone.Do("screen"));
            phone.Do("item recycler 3 btnAction", "pick " + phone.SurveyPhoto, "wait 1");
            Assert.Contains("\"Foto desde la galería\" image " + phone.SurveyPhoto, phone.Do("item recycler 4 btnAction", "pick " + phone.SurveyPhoto, "wait 1"));
            phone.Do("item recycler 5 downloadImage", "cancel", "back");
            Assert.Equal("ProcesoTareaActivity", phone.Screen);
            // Three photos less the one deleted leaves 2, both in the answer and in the imagenes
            // rows.
            Assert.Equal("2", PhoneFixture.SavedAnswer(203));
            Assert.Equal(2, PhoneFixture.SurveyScalar<int>("SELECT COUNT(*) FROM imagenes WHERE pregunta_id = 203 AND actividad_id = ?", Visit));
            Assert.EndsWith("survey.png", PhoneFixture.SavedAnswer(204));
            // Opening the download marks the question as opened even when the dialog is cancelled.
            Assert.Equal(1, PhoneFixture.SurveyScalar<int>("SELECT opened_status FROM pregunta WHERE pregunta_id = 206"));
        }

        [Fact]
        public void S45_AFinishedProcessOpensReadOnly()
        {
            phone.OpenSurvey("Evidencia y archivos");
            // Finishing this process makes both processes complete, so both surveys should now
            // open read-only.
            phone.Do("tap encuesta_btn_finalizar", "button negative", "wait 1", "button positive");
            Assert.Equal(1, Complete(2));
            string text = phone.OpenSurvey("Evidencia y archivos");
            Assert.DoesNotContain("encuesta_btn_finalizar", text);
            Assert.DoesNotContain("\"Agregar imagen\"", text);
            // On a read-only survey, acting on a row reports an error instead of changing it.
            Assert.Contains("error: ", phone.Do("item recycler 0 btnAction"));
            phone.Do("back");
            text = phone.OpenSurvey("Auditoría de anaquel");
            // Read-only rows drop the Min/Máx counts from the label.
            Assert.Contains("\"Marcas presentes\" \"Marca D\"", text);
            Assert.Contains("\"Puntaje del anaquel\" \"52\"", text);
            Assert.Contains("error: ", phone.Do("itemtype recycler 3 texto x"));
            phone.Do("back");
        }

        [Fact]
        public void S46_TheNextSyncUploadsTheAnswersWithTheirOptionsAndThePhotosOneByOne()
        {
            // Goes back at most four times, whatever screen the earlier tests left open.
            for (int i = 0; i < 4 && phone.Screen != "MainActivity"; i++)
            {
                phone.Do("back");
            }
            // The third Tools item runs the sync. Its output lists the POST and each question
            // sent.
            string text = phone.Do("tap imgLogo", "item recycler 2", "button positive", "wait 2");
            Assert.Contains("POST /mobile/SetInfoActividad", text);
            Assert.Contains("pregunta=203", text);
            Assert.Contains("pregunta=202", text);
            string state = File.ReadAllText(Path.Combine(phone.Folder, "server", "state.json"));
            // The answer goes up with both the option's valor and its id.
            Assert.Contains("\"valor\": \"Bueno\"", state);
            Assert.Contains("\"opcion_id\": 1002", state);
            phone.Do("button positive", "back");
            Assert.Equal("MainActivity", phone.Screen);
        }

        [Fact]
        public void S49_AReportedVisitOpensReadOnlyAndAProcessWithoutQuestionsIsEmpty()
        {
            phone.ToMain("campo1", "campo123");
            phone.OpenVisit("Super Norte - Centro");
            string processes = phone.Do("tap btnCheckInProcesos");
            Assert.DoesNotContain("btnProcesoPlantillas", processes);
            // The row is found by its title rather than by a fixed index.
            string audit = phone.Do("item recycler " + PhoneFixture.RowOf(processes, "Auditoría de anaquel"));
            Assert.DoesNotContain("encuesta_btn_finalizar", audit);
            Assert.Contains("\"Frentes de producto\" \"5\"", audit);
            Assert.Contains("error: ", phone.Do("itemtype recycler 2 texto 9"));
            phone.Do("back");
            int evidence = PhoneFixture.RowOf(processes, "Evidencia y archivos");
            phone.Do("item recycler " + evidence);
            Assert.Contains("toast: No hay imagen adjunta", phone.Do("item recycler 0 imgaeView"));
            phone.Do("back");
            // With every question of process 2 disabled the survey shows its empty message. The
            // finally block turns them back on.
            PhoneFixture.Sql("UPDATE pregunta SET status = 0 WHERE proceso_id = 2");
            try
            {
                Assert.Contains("\"No hay respuestas registradas\"", phone.Do("item recycler " + evidence));
            }
            finally
            {
                PhoneFixture.Sql("UPDATE pregunta SET status = 1 WHERE proceso_id = 2");
            }
            phone.ToMain("campo1", "campo123");
        }

        [Fact]
        public void S19_ASupervisorOpensACrewsTaskAndItsSurveyReadOnly()
        {
            phone.ToMain("campo1", "campo123");
            phone.SwitchUser("super1", "super123");
            string tasks = phone.ShowList("rdoIsTarea", "rdoAllPDVs", System.DateTime.Today);
            string task = phone.Do("item recycler " + PhoneFixture.RowOf(tasks, "Reabastecer refresco"));
            // A supervisor gets no check-in on a crew's task.
            Assert.DoesNotContain("btnCheckIn ", task);
            string survey = phone.Do("tap btnCheckInProcesos", "item recycler 0");
            Assert.Contains("toolbar Toolbar \"Reabastecimiento\"", survey);
            Assert.DoesNotContain("encuesta_btn_finalizar", survey);
            Assert.Contains("error: ", phone.Do("itemtype recycler 1 texto 9"));
            // Goes back as the supervisor, then returns to the field user for the tests that
            // follow.
            phone.ToMain("super1", "super123");
            phone.SwitchUser("campo1", "campo123");
        }

        /// <summary>
        /// Builds a single question with id 1. The gallery images it adds are all marked as new.
        /// </summary>
        private static Pregunta Question(Pregunta.Type type, string answer, bool required, int? from = null, int? to = null, bool multiple = false, int images = 0, bool enabled = true)
        {
            return new Pregunta
            {
                pregunta_id = 1,
                tipo_respuesta_id = (int)type,
                Respuesta = answer,
                is_obligatorio = required ? 1 : 0,
                rango_del = from,
                rango_al = to,
                is_multiple = multiple ? 1 : 0,
                Enabled = enabled,
                Imagenes = Enumerable.Range(0, images).Select(i => new Imagen { nueva = true }).ToList()
            };
        }

        /// <summary>
        /// Each case gives the question, whether the process is mandatory, whether the survey is
        /// being left, and the error expected (null for none).
        /// </summary>
        public static IEnumerable<object[]> ValidateCases => new List<object[]>
        {
            // An empty required answer in a mandatory process, whether finishing or not.
            new object[] { Question(Pregunta.Type.Alfanumerico, "", true), true, false, "Respuesta obligatoria" },
            // An optional process with nothing answered raises nothing until it is finished.
            new object[] { Question(Pregunta.Type.Alfanumerico, "", true), false, false, null },
            new object[] { Question(Pregunta.Type.Alfanumerico, "", true), false, true, "Respuesta obligatoria" },
            // A question disabled by a rule is not checked.
            new object[] { Question(Pregunta.Type.Alfanumerico, "", true, enabled: false), true, true, null },
            // A number outside its range, also when the question is optional.
            new object[] { Question(Pregunta.Type.Numerico, "60", false, 0, 50), true, true, "El valor está fuera del rango permitido" },
            new object[] { Question(Pregunta.Type.Numerico, "50", true, 0, 50), true, true, null },
            // A multiple choice outside its count.
            new object[] { Question(Pregunta.Type.ListaDesplegablePredictiva, "1,2,3,4", true, 1, 3, true), true, true, "Selecciona entre 1 y 3 opciones" },
            // Gallery: too few, too many, enough.
            new object[] { Question(Pregunta.Type.Galeria, null, true, 1, 3, images: 0), true, true, "Agrega al menos 1 imágenes" },
            new object[] { Question(Pregunta.Type.Galeria, null, true, 1, 3, images: 4), false, true, "Se permiten como máximo 3 imágenes" },
            new object[] { Question(Pregunta.Type.Galeria, null, true, 1, 3, images: 2), true, true, null },
        };

        [Theory]
        [MemberData(nameof(ValidateCases))]
        public void S47_ValidateMarksTheQuestionWithItsError(Pregunta question, bool obligatoryProcess, bool leaving, string error)
        {
            bool valid = EncuestaTareaActivity.Validate(new List<Pregunta> { question }, null, leaving, obligatoryProcess);
            // Valid exactly when no error is expected, and the question has to carry that same
            // text, or null.
            Assert.Equal(error == null, valid);
            Assert.Equal(error, question.ErrorString);
        }

        [Fact]
        public void S48_InitEncuestaLoadsRootsOfThePointOfSaleAndOnlyTheChosenOnesReadOnly()
        {
            int visit = Visit;
            List<Pregunta> editable = EncuestaTareaActivity.InitEncuesta(visit, 1, 0, false, true).Result;
            // Editable: question 108 offers both roots of the point of sale, and question 107
            // keeps its exception option.
            Assert.Equal(new int?[] { 1101, 1102 }, editable.Single(q => q.pregunta_id == 108).Opciones.Select(o => o.opcion_id));
            Assert.Equal(new int?[] { 1021 }, editable.Single(q => q.pregunta_id == 107).Opciones.Select(o => o.opcion_id));
            Assert.Equal(1, editable.Single(q => q.pregunta_id == 107).is_list);
            Assert.Equal("20", editable.Single(q => q.pregunta_id == 102).Respuesta);
            List<Pregunta> readOnly = EncuestaTareaActivity.InitEncuesta(visit, 1, 0, false, true, true).Result;
            // Read-only keeps only the option that was chosen.
            Assert.Equal(new int?[] { 1102 }, readOnly.Single(q => q.pregunta_id == 108).Opciones.Select(o => o.opcion_id));
            // A template instance reads only the answers of its own proceso_actividad.
            List<Pregunta> template = EncuestaTareaActivity.InitEncuesta(visit, 1, 999, true, true).Result;
            Assert.All(template, q => Assert.Null(q.Sender));
            List<Pregunta> gallery = EncuestaTareaActivity.InitEncuesta(visit, 2, 0, false, true).Result;
            // The two gallery photos kept in S44 are the valid ones.
            Assert.Equal(2, gallery.Single(q => q.pregunta_id == 203).ImagenesValidas.Count);
        }
    }
}
