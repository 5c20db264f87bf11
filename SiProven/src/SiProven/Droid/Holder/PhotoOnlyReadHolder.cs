using Android.App;
using Android.Widget;

using Bumptech.Glide;
using Bumptech.Glide.Request;

using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using static Android.Views.View;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Read-only row that shows a photo answer; tapping the image reports the adapter position to
    /// the listener.
    /// </summary>
    public class PhotoOnlyReadHolder : SimpleOnlyReadHolder
    {
        private ImageView Image { get; set; }

        public PhotoOnlyReadHolder(Android.Views.View itemView,
            Pregunta.Type type, System.Action<int> listener) : base(itemView, type)
        {
            Image = itemView.FindViewById<ImageView>(Resource.Id.imgaeView);
            Image.Click += delegate { listener(AdapterPosition); };
        }

        public void Bind(Activity context, Pregunta pregunta)
        {
            string file = pregunta.GetAnswer();
            if (!string.IsNullOrEmpty(file))
            {
                // An empty answer falls through to the placeholder icon instead of being handed to
                // Glide.
                Glide.With(context).Load(file.SanitizeFileUrl().SanitizeFileUrl())
                    .Apply(RequestOptions.FitCenterTransform()).Into(Image);
            }
            else
            {
                Image.SetImageResource(Resource.Drawable.iconoFoto);
            }
        }
    }
}
