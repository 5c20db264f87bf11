/*
 * Drives a survey question whose answer is a horizontal strip of images with an upload button. The
 * first Bind creates a GaleriaAdapter for the inner RecyclerView, and later binds only swap its
 * items, since a recycled holder keeps its inner list. Tapping a thumbnail opens the image after a
 * camera permission check. Context menu events from the adapter are re-raised through this
 * holder's ContextualMenuClick and, unless read-only, forwarded to menuListener tagged with both
 * the question row and the image index.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Adapter;
using SiProven.Droid.Events;
using SiProven.Droid.FrameWork;
using SiProven.Droid.UI;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using System;
using System.Linq;

namespace SiProven.Droid.Holder
{
    public class GaleriaHolder : BaseEncuestaHolder
    {

        public RecyclerView _gallery { get; private set; }
        public Button _btnGallery { get; private set; }
        public GaleriaAdapter _adapter { get; private set; }
        public bool _readOnly { get; set; }

        public event EventHandler<ContextualMenuEventArgs> ContextualMenuClick;

        public GaleriaHolder(View itemView, int actividad_id, Action<int> listener, 
            Action<ContextualMenuEventArgs> menuListener, bool readOnly = false)
            : base(itemView, actividad_id)
        {
            _readOnly = readOnly;

            _gallery = itemView.FindViewById<RecyclerView>(Resource.Id.Lista);
            _btnGallery = itemView.FindViewById<Button>(Resource.Id.botonSubir);

            // Setting reverse layout to true makes the strip start from the end edge. Four items
            // are prefetched when the strip scrolls into view.
            var layoutManager = new LinearLayoutManager(itemView.Context, LinearLayoutManager.Horizontal, true);
            layoutManager.InitialPrefetchItemCount = 4;
            _gallery.HasFixedSize = true;
            _gallery.SetLayoutManager(layoutManager);

            _gallery.AddItemDecoration(new HorizontalGalleryItemDecoration(Resource.Dimension.gallery_item_side_spacing));
            _btnGallery.Click += delegate
            {
                listener?.Invoke(AdapterPosition);
            };
            if (!_readOnly)
            {
                // Position is the question row in the outer list, read when the event fires.
                // ItemPosition is the image's index inside the gallery.
                ContextualMenuClick += delegate (object sender, ContextualMenuEventArgs e)
                {
                    menuListener?.Invoke(new ContextualMenuEventArgs()
                        {
                            Position = AdapterPosition,
                            ItemPosition = e.Position,
                            Item = e.Item
                        }
                    );
                };
            }
        }

        public override void Toggle(bool state)
        {
            _btnGallery.Enabled = state;
        }

        public void Bind(Base.BaseActivity context, Pregunta pregunta, bool isReadOnly = false)
        {

            if (_gallery.GetAdapter() == null)
            {
                _adapter = new GaleriaAdapter(context, pregunta.ImagenesValidas, _readOnly);
                _adapter.ItemClick += OnPreviewGalleryItemClick;
                _adapter.ContextualMenuClick += OnGalleryItemContextual;
                _gallery.SetAdapter(_adapter);
            }
            else
            {
                // Reusing the existing adapter avoids subscribing its events again on every bind.
                // Scrolling back to 0 stops a recycled strip from keeping another question's
                // scroll offset.
                _adapter.Items = pregunta.ImagenesValidas;
                _adapter.NotifyDataSetChanged();
                _gallery.ScrollToPosition(0);
            }

            if (isReadOnly)
            {
                _btnGallery.Gone();
                return;
            }

            // A rango_al that parses to 0 means no limit. With rango_al 3, the button stays
            // visible for 0 to 2 images and is hidden at 3.
            var maximum = global::SiProVen.Shared.Application.Cls_Utilities.ParseTo<int>(pregunta.rango_al);
            if (pregunta.ImagenesValidas.Count < maximum || (maximum == 0))
            {
                _btnGallery.Visible();
            }
            else
            {
                _btnGallery.Gone();
            }
        }

        private void OnGalleryItemContextual(object sender, ContextualMenuEventArgs e)
        {
            if (!_readOnly) { ContextualMenuClick?.Invoke(sender, e); }
        }

        /// <summary>
        /// position indexes the adapter's current Items. An empty imagen_ruta shows a toast instead
        /// of opening the viewer.
        /// </summary>
        private void OnPreviewGalleryItemClick(object sender, int position)
        {
            var adapter = _gallery.GetAdapter();
            if (adapter is GaleriaAdapter _adapter)
            {
                AppPermissions.CheckCameraPermission(_adapter.Context, () =>
                {
                    var imagen = _adapter.Items[position];
                    if (!string.IsNullOrEmpty(imagen.imagen_ruta))
                    {
                        ImageViewer.Open(_adapter.Context, imagen.imagen_ruta, false);
                    }
                    else
                    {
                        FrameWork.Cls_Utils.Toast(_adapter.Context, Resource.String.no_encuentra_imagen, ToastLength.Long);
                    }

                });
            }
        }
    }
}
