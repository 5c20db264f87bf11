/*
 * Lists file attachments (Archivo) with an icon chosen from the file extension, plus a name and a
 * description. The base ArrayAdapter is given an empty string array; Count, GetItemId and GetView
 * read the Items list instead. GetView reuses recycled rows through an ArchivoHolder kept in each
 * row's Tag.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Adapter
{
    public class ArchivosAdapter : ArrayAdapter<string>
    {
        public List<Archivo> Items { get; private set; }

        public ArchivosAdapter(Context context, List<Archivo> items) : base(context, Resource.Layout.cell_file, new string[] { })
        {
            Items = items;
        }

        public override long GetItemId(int position)
        {
            // archivo_id is nullable, so reading the id of a file without one throws.
            return Items[position].archivo_id.Value;
        }

        public override int Count { get { return Items.Count; } }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ArchivoHolder holder = null;
            // A new row is inflated only when no recycled view is offered. Otherwise the holder
            // stored in its Tag saves repeating the FindViewById lookups.
            if (convertView == null)
            {
                convertView = Android.Views.LayoutInflater.From(Application.Context).Inflate(Resource.Layout.cell_file, parent, false);
                holder = new ArchivoHolder(convertView);
                convertView.Tag = holder;
            }
            else
            {
                holder = (ArchivoHolder)convertView.Tag;
            }

            var item = Items[position];
            holder.Title.Text = item.filename;
            holder.Description.Text = item.descripcion;
            holder.Icon.SetImageResource(ResolveExtensionIcon(item.filename));

            return convertView;
        }

        /// <summary>
        /// The checks are case-sensitive suffix matches. So photo.jpg gets the image icon, but
        /// PHOTO.JPG and names with no known extension fall through to the generic icon. A null
        /// filename throws.
        /// </summary>
        public static int ResolveExtensionIcon(string filename)
        {
            if (filename.EndsWith(".jpg") || filename.EndsWith(".png") || filename.EndsWith(".jpeg") || filename.EndsWith(".gif"))
                return Resource.Drawable.mime_image;

            if (filename.EndsWith(".txt"))
                return Resource.Drawable.mime_text;

            if (filename.EndsWith(".pdf"))
                return Resource.Drawable.mime_pdf;

            if (filename.EndsWith(".zip") || filename.EndsWith(".rar"))
                return Resource.Drawable.mime_zip;

            if (filename.EndsWith(".doc") || filename.EndsWith(".docx"))
                return Resource.Drawable.mime_doc;

            if (filename.EndsWith(".ppt") || filename.EndsWith(".pptx"))
                return Resource.Drawable.mime_ppt;

            if (filename.EndsWith(".xls") || filename.EndsWith(".xlsx"))
                return Resource.Drawable.mime_xls;

            return Resource.Drawable.mime_x_generic;
        }

        #region cell
        /// <summary>
        /// Derives from Java.Lang.Object so it can be stored in View.Tag, which holds Java objects.
        /// </summary>
        private class ArchivoHolder : Java.Lang.Object
        {
            public ImageView Icon { get; private set; }
            public TextView Title { get; private set; }
            public TextView Description { get; private set; }
            public ArchivoHolder(View itemView)
            {
                // Locate and cache view references:
                Icon = itemView.FindViewById<ImageView>(Resource.Id.documento_value);
                Title = itemView.FindViewById<TextView>(Resource.Id.tv_title);
                Description = itemView.FindViewById<TextView>(Resource.Id.descripcion);
            }
        }
        #endregion
    }
}
