using System;
using System.Collections.Generic;
using SiProVen.Shared.Entities;
using Xunit;

namespace SiProven.Tests.Shared
{
    public class PreguntaTests
    {
        /// <summary>Shape of the app's Position (Date, Location.Latitude/Longitude).</summary>
        public class Place
        {
            public DateTime Date { get; set; }
            public Spot Location { get; set; }
        }

        public class Spot
        {
            public double Latitude { get; set; }
            public double Longitude { get; set; }
        }

        /// <summary>
        /// Every question built here has pregunta_id 9, which is why the inserted row in the photo
        /// test must report 9.
        /// </summary>
        private static Pregunta Of(Pregunta.Type type) => new Pregunta { pregunta_id = 9, tipo_respuesta_id = (int)type };

        [Fact]
        public void AnswerIsKeptInTheWorkingCopyAndTheSavedRow()
        {
            var question = Of(Pregunta.Type.ListaDesplegable);
            question.SetAnswer("3,5");
            Assert.Equal("3,5", question.GetAnswer());

            // Once a saved row is attached as Sender, SetAnswer writes through to its resp_str as
            // well, including a null answer.
            question.Sender = new Respuesta { resp_str = "3,5" };
            question.SetAnswer("7");
            Assert.Equal("7", question.GetAnswer());
            Assert.Equal("7", question.Sender.resp_str);
            question.SetAnswer(null);
            Assert.Null(question.Sender.resp_str);
        }

        [Fact]
        public void GalleryAnswerCountsTheImagesKept()
        {
            var question = Of(Pregunta.Type.Galeria);
            // A gallery with no images answers with an empty string, not "0".
            Assert.Equal(string.Empty, question.GetAnswer());
            question.Imagenes = new List<Imagen> { new Imagen(), new Imagen(), new Imagen() };
            // Flagging se_elimina drops the image from ImagenesValidas, so three images with one
            // flagged give a count and answer of "2".
            question.ImagenesValidas[1].se_elimina = true;

            Assert.Equal(2, question.ImagenesValidas.Count);
            Assert.Equal("2", question.GetAnswer());
            // The third argument lands in proceso_actividad.
            var row = Respuesta.GetForGalleryInsert(1, 2, 3, question);
            Assert.Equal("2", row.resp_str);
            Assert.Equal(3, row.proceso_actividad);
        }

        [Fact]
        public void NewAnswerRowCarriesAnswerListFlagAndPhotoStamp()
        {
            var question = Of(Pregunta.Type.Foto);
            // An is_list of 1 comes back on the row as IsFromList true.
            question.is_list = 1;
            question.SetAnswerPhoto("/tmp/a.jpg", new Place { Date = new DateTime(2024, 3, 5, 14, 7, 0), Location = new Spot { Latitude = 19.4, Longitude = -99.1 } });

            // A null third argument is stored as proceso_actividad 0.
            var row = Respuesta.GetForInsert(10, 20, null, question);
            Assert.Equal((10, 20, 0, 9), (row.actividad_id, row.proceso_id, row.proceso_actividad, row.pregunta_id.Value));
            Assert.Equal("/tmp/a.jpg", row.resp_str);
            Assert.True(row.IsFromList);
            // The photo stamp is kept as text to the second, with a T separator and no offset.
            Assert.Equal("2024-03-05T14:07:00", row.fecha);
            Assert.Equal((19.4, -99.1), (row.latitude, row.longitude));
        }

        [Fact]
        public void ErrorSetsAndClearsTheMessage()
        {
            var question = Of(Pregunta.Type.Numerico);
            question.Error(true, "Falta");
            Assert.True(question.IsError);
            Assert.Equal("Falta", question.ErrorString);
            // Passing false clears the message whatever second argument is given, or when none is
            // given.
            question.Error(false, -1);
            Assert.False(question.IsError);
            Assert.Null(question.ErrorString);
            question.Error(true, "Falta");
            question.Error(false);
            Assert.False(question.IsError);
        }

        [Theory]
        [InlineData(Pregunta.Type.Foto, true, true, true)]
        [InlineData(Pregunta.Type.Firma, true, true, true)]
        [InlineData(Pregunta.Type.SubirArchivo, true, false, true)]
        [InlineData(Pregunta.Type.SubirFotoCarrete, true, false, true)]
        [InlineData(Pregunta.Type.Alfanumerico, false, false, true)]
        [InlineData(Pregunta.Type.Formula, false, false, false)]
        [InlineData(Pregunta.Type.Aviso, false, false, false)]
        [InlineData(Pregunta.Type.ArchivoDescargable, false, false, false)]
        public void TypeDecidesUploadCleanupAndValidation(Pregunta.Type type, bool media, bool file, bool validable)
        {
            var question = Of(type);
            Assert.Equal((media, file, validable), (question.IsMedia, question.IsFile, question.IsValidable));
        }

        [Fact]
        public void CommentRowIsFreeTextAndOptionsFollowTheType()
        {
            // A raw id of 16 reads back as Alfanumerico.
            Assert.Equal(Pregunta.Type.Alfanumerico, new Pregunta { tipo_respuesta_id = 16 }.TipoRespuesta);
            Assert.True(Of(Pregunta.Type.ListaDesplegablePredictiva).HasOptions);
            Assert.False(Of(Pregunta.Type.Numerico).HasOptions);
            // is_excepcion set to 1 gives options even to a numeric question.
            Assert.True(new Pregunta { tipo_respuesta_id = (int)Pregunta.Type.Numerico, is_excepcion = 1 }.HasOptions);
            Assert.False(Of(Pregunta.Type.Catalogo).HasOptions);
        }
    }
}
