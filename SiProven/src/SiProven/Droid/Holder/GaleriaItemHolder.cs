/*
 * Holds one thumbnail of a gallery strip, loading its image with Glide and reporting taps and a
 * delete context menu to callbacks. The item view itself must be an ImageView. The context menu is
 * registered only when a menu callback is given and the holder is not read-only. Choosing its
 * single delete entry sends the menu item plus this holder's adapter position to that callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V4.App;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Bumptech.Glide;
using Bumptech.Glide.Request;
using SiProven.Droid.Adapter;
using SiProven.Droid.Base;
using SiProven.Droid.Events;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Helper;
using System;
using Android.OS;
using Android.Views.InputMethods;
using Java.Lang;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using Console = System.Console;
using Environment = SiProVen.Shared.Constantes.Environment;

namespace SiProven.Droid.Holder
{
    public class GaleriaItemHolder : RecyclerView.ViewHolder,
            View.IOnCreateContextMenuListener,
            IMenuItemOnMenuItemClickListener
    {

        protected Action<ContextualMenuEventArgs> MenuListener { get; private set; }
        public ImageView _imageView { get; set; }
        public BaseActivity Context { get; private set; }
        public bool ReadOnly { get; set; }

        public GaleriaItemHolder(BaseActivity _context, View itemView, 
            Action<int> listener , Action<ContextualMenuEventArgs> menuListener, bool _readOnly = false) 
            : base(itemView)
        {
            Context = _context;
            ReadOnly = _readOnly;
            // The cast yields null for any other view type, and the Click subscription below would
            // then throw.
            _imageView = itemView as ImageView;
            _imageView.Click += delegate
            {
                listener?.Invoke(AdapterPosition);
            };
            if (menuListener != null && ! ReadOnly)
            {
                MenuListener = menuListener;
                ItemView.SetOnCreateContextMenuListener(this);
            }
        }

        public void Bind(global::SiProVen.Shared.Entities.Imagen item)
        {
            var ruta = Cls_Utils.SanitizeFileUrl(item.imagen_ruta);
            // Thumbnail(0.1f) lets Glide show a tenth-size version while the full image loads.
            Glide.With(Context)
                .Load(ruta)
                .Apply(RequestOptions.FitCenterTransform())
                .Thumbnail(0.1f)
                .Into(_imageView);
        }


        public void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
        {
            menu.Add(0, Resource.Id.menu_borrar, 1, Resource.String.borrar)
                .SetOnMenuItemClickListener(this);
        }

        public bool OnMenuItemClick(IMenuItem item)
        {
            MenuListener?.Invoke(new ContextualMenuEventArgs()
            {
                Item = item,
                Position = AdapterPosition
            });
            // Returning true marks the menu click as handled, so Android does not pass it on to
            // other handlers.
            return true;
        }
    }
}
