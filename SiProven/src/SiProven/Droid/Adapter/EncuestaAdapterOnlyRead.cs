using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Database;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Helper;
using SiProven.Droid.Holder;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Read-only survey: one row per question, chosen by its answer type like EncuestaAdapter, with
    /// the read-only holders. Photos, signatures and files can still be opened; nothing is edited.
    /// </summary>
    public class EncuestaAdapterOnlyRead : RecyclerView.Adapter
    {
        private readonly List<Pregunta> Items;
        protected Base.BaseActivity Context;
        private readonly int ActivityId;

        public EncuestaAdapterOnlyRead(Base.BaseActivity context, List<Pregunta> items)
        {
            Context = context;
            Items = items;
            // ActivityId is 0 when the adapter is not hosted by EncuestaTareaActivity.
            ActivityId = context is EncuestaTareaActivity encuesta ? encuesta.ActivityId : 0;
        }

        /// <summary>
        /// A null list shows no rows.
        /// </summary>
        public override int ItemCount => Items == null ? 0 : Items.Count;

        /// <summary>
        /// The view type is the numeric answer type. OnCreateViewHolder and OnBindViewHolder must
        /// map each type to the same holder, or the casts in OnBindViewHolder throw
        /// InvalidCastException.
        /// </summary>
        public override int GetItemViewType(int position) => (int)Items[position].TipoRespuesta;

        /// <summary>
        /// attachToRoot is false because RecyclerView attaches the row itself. The parent only
        /// supplies the layout parameters.
        /// </summary>
        private View Inflate(int res, ViewGroup parent) => LayoutInflater.From(Context).Inflate(res, parent, false);

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var type = (Pregunta.Type)viewType;
            switch (type)
            {
                case Pregunta.Type.Foto:
                case Pregunta.Type.Firma:
                    // Photos and signatures share one holder. The type tells it which of the two
                    // it shows.
                    return new PhotoOnlyReadHolder(Inflate(Resource.Layout.recycler_photo_only_read, parent), type, OnPhotoClick);
                case Pregunta.Type.SubirArchivo:
                case Pregunta.Type.SubirFotoCarrete:
                    {
                        var holder = new SubirArchivoHolder(Inflate(Resource.Layout.recycler_item_subir_archivo, parent), ActivityId,
                            type == Pregunta.Type.SubirFotoCarrete, null, OnArchivoClick);
                        // The controls are hidden so the row only opens the file through
                        // OnArchivoClick and never edits it.
                        holder.HideControls();
                        return holder;
                    }
                case Pregunta.Type.Galeria:
                    return new GaleriaHolder(Inflate(Resource.Layout.recycler_item_galeria, parent), ActivityId, null, null, true);
                case Pregunta.Type.Separador:
                    return new SeparatorHolder(Inflate(Resource.Layout.recycler_label, parent), ActivityId);
                case Pregunta.Type.Aviso:
                    return new AvisoHolder(Inflate(Resource.Layout.recycler_item_aviso, parent), ActivityId);
                case Pregunta.Type.ArchivoDescargable:
                    return new DownlableFileHolder(Inflate(Resource.Layout.recycler_item_descargable, parent), ActivityId, OnDescargableClick);
                default:
                    // Every type not listed above gets SimpleOnlyReadHolder. The default branches
                    // of OnBindViewHolder depend on this for their casts.
                    return new SimpleOnlyReadHolder(Inflate(Resource.Layout.recycler_only_read, parent), type);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var pregunta = Items[position];

            // The required mark and the label are bound first, for every holder that has them,
            // before the binding for the specific type.
            if (holder is BaseEncuestaHolder baseHolder)
            {
                baseHolder.BindRequired(pregunta);
                baseHolder.BindLabel(pregunta);
            }
            else if (holder is SimpleOnlyReadHolder simple)
            {
                simple.BindLabel(pregunta);
            }

            switch (pregunta.TipoRespuesta)
            {
                case Pregunta.Type.Foto:
                case Pregunta.Type.Firma:
                    ((PhotoOnlyReadHolder)holder).Bind(Context, pregunta);
                    break;
                case Pregunta.Type.SubirArchivo:
                case Pregunta.Type.SubirFotoCarrete:
                    ((SubirArchivoHolder)holder).Bind(Context, pregunta, true);
                    break;
                case Pregunta.Type.Galeria:
                    ((GaleriaHolder)holder).Bind(Context, pregunta, true);
                    break;
                case Pregunta.Type.Aviso:
                    ((AvisoHolder)holder).Bind(pregunta);
                    break;
                case Pregunta.Type.ArchivoDescargable:
                    ((DownlableFileHolder)holder).Bind(Context, pregunta);
                    break;
                // Nothing beyond the label step above.
                case Pregunta.Type.Separador:
                    break;
                case Pregunta.Type.SiNo:
                    ((SimpleOnlyReadHolder)holder).BindSiNo(Context, pregunta);
                    break;
                case Pregunta.Type.Fecha:
                case Pregunta.Type.FechaHora:
                    ((SimpleOnlyReadHolder)holder).BindDate(pregunta);
                    break;
                case Pregunta.Type.ListaDesplegable:
                case Pregunta.Type.ListaDesplegablePredictiva:
                case Pregunta.Type.Catalogo:
                    ((SimpleOnlyReadHolder)holder).BindList(pregunta);
                    break;
                case Pregunta.Type.Numerico:
                    ((SimpleOnlyReadHolder)holder).BindNumeric(pregunta);
                    break;
                default:
                    ((SimpleOnlyReadHolder)holder).Bind(pregunta);
                    break;
            }
        }

        private void OnPhotoClick(int position)
        {
            // RecyclerView.NoPosition is -1. A negative position means the row is no longer bound,
            // so the click is ignored.
            if (position < 0)
                return;
            var pregunta = Items[position];
            var path = pregunta.GetAnswer();
            if (!string.IsNullOrEmpty(path))
                ImageViewer.Open(Context, path, pregunta.TipoRespuesta == Pregunta.Type.Firma);
            else
                Cls_Utils.Toast(Context, Resource.String.err_no_image_attached, ToastLength.Long);
        }

        private void OnArchivoClick(int position)
        {
            if (position < 0)
                return;
            var pregunta = Items[position];
            var path = pregunta.GetAnswer();
            // Photos picked from the gallery open in the image viewer. Other files open through
            // OpenFile.
            bool isImage = pregunta.TipoRespuesta == Pregunta.Type.SubirFotoCarrete;
            if (string.IsNullOrEmpty(path))
                Cls_Utils.Toast(Context, isImage ? Resource.String.err_no_image_attached : Resource.String.err_no_file_attached, ToastLength.Long);
            else if (isImage)
                ImageViewer.Open(Context, path, false);
            else
                Cls_Utils.OpenFile(Context, path);
        }

        /// <summary>
        /// Opens the attachment from the downloads folder or the answer's saved path, and
        /// downloads it first when neither copy exists.
        /// </summary>
        private async void OnDescargableClick(int position)
        {
            if (position < 0)
                return;
            var pregunta = Items[position];
            // Without a file name there is nothing to look up or download.
            if (string.IsNullOrEmpty(pregunta.filename))
                return;

            // The checks run in order: the downloads folder first, then the answer's saved path,
            // and only then a new download.
            if (DownloadHelper.Exists(pregunta.filename))
            {
                Cls_Utils.OpenFile(Context, FileAccessHelper.GetDownLoadFilePath(pregunta.filename));
            }
            else if (!string.IsNullOrEmpty(pregunta.Respuesta) && System.IO.File.Exists(pregunta.Respuesta))
            {
                Cls_Utils.OpenFile(Context, pregunta.Respuesta);
            }
            else
            {
                string local = await FileHelper.DownLoad(Context, pregunta.filename);
                // A null or empty path means the download failed.
                if (!string.IsNullOrEmpty(local))
                    Cls_Utils.OpenFile(Context, local);
                else
                    Cls_Utils.Toast(Context, Resource.String.err_download, ToastLength.Long);
            }
        }
    }
}
