using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Base;
using SiProven.Droid.Events;
using SiProven.Droid.Holder;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Thumbnails of a gallery question. A tap raises ItemClick (preview); unless read-only, a
    /// long press offers the delete menu through ContextualMenuClick.
    /// </summary>
    public class GaleriaAdapter : RecyclerView.Adapter
    {
        private const int ThumbnailSize = 200;

        public BaseActivity Context { get; private set; }

        public List<Imagen> Items { get; set; }

        public bool ReadOnly { get; private set; }

        public event EventHandler<int> ItemClick;

        public event EventHandler<ContextualMenuEventArgs> ContextualMenuClick;

        public GaleriaAdapter(BaseActivity context, List<Imagen> items, bool readOnly)
        {
            Context = context;
            Items = items;
            ReadOnly = readOnly;
        }

        /// <summary>
        /// A null Items list shows no rows instead of throwing.
        /// </summary>
        public override int ItemCount => Items?.Count ?? 0;

        /// <summary>
        /// The row is the image itself, as GaleriaItemHolder expects.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var image = new ImageView(Context, null);
            // ViewGroup.LayoutParams takes pixels, so every thumbnail is a 200 by 200 pixel box
            // whatever the screen density.
            image.LayoutParameters = new ViewGroup.LayoutParams(ThumbnailSize, ThumbnailSize);
            image.SetScaleType(ImageView.ScaleType.CenterInside);
            // The lambdas read the events when a row is tapped, so handlers added after the holder
            // exists still fire.
            return new GaleriaItemHolder(Context, image,
                position => ItemClick?.Invoke(this, position),
                args => ContextualMenuClick?.Invoke(this, args),
                ReadOnly);
        }

        /// <summary>
        /// Holders of any other type are left unbound.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as GaleriaItemHolder)?.Bind(Items[position]);
        }
    }
}
