/*
 * Binds the views of one activity row in a RecyclerView list and wires its clicks to callbacks
 * that receive the row's adapter position, read at click time. A click on the row always goes to
 * listener. A click on the checkbox goes to markListener only when the holder is built with
 * IsForceScreen set, so on other screens ticking the checkbox reports nothing.
 */
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.FrameWork;
using SiProVen.Shared.Entities;
using System;

namespace SiProven.Droid.Holder
{
    public class ActividadHolder : RecyclerView.ViewHolder
    {
		public bool IsForceScreen { get; set; }
		public TextView title { get; private set; }
        public TextView procesoName { get; private set; }
        public TextView procesoAddress { get; private set; }
        public TextView cuadrilla { get; private set; }
        public ImageView marked { get; private set; }
        public ImageView uploaded { get; private set; }

        public CheckBox actMarker { get; private set; }

        public ActividadHolder(View itemView, Action<int> listener,Action<int> markListener, bool IsForceScreen) : base(itemView)
        {
			this.IsForceScreen = IsForceScreen;

			title = itemView.FindViewById<TextView>(Resource.Id.textViewProcesoId);
            procesoName = itemView.FindViewById<TextView>(Resource.Id.txtProcessType);
            procesoAddress = itemView.FindViewById<TextView>(Resource.Id.txtAddress);
            cuadrilla = itemView.FindViewById<TextView>(Resource.Id.txtGp);
            marked = itemView.FindViewById<ImageView>(Resource.Id.marked);
            // The three detail TextViews get their left compound drawable tinted with the
            // secondary text colour.
            Cls_Utils.TintDrawable(procesoName, Resource.Color.textSecondary, Cls_Utils.DrawablePosition.Left);
            Cls_Utils.TintDrawable(procesoAddress, Resource.Color.textSecondary, Cls_Utils.DrawablePosition.Left);
            Cls_Utils.TintDrawable(cuadrilla, Resource.Color.textSecondary, Cls_Utils.DrawablePosition.Left);
            uploaded = itemView.FindViewById<ImageView>(Resource.Id.uploadStatus);
			actMarker = itemView.FindViewById<CheckBox>(Resource.Id.chkMultiple);
            itemView.Click += delegate
            {
                listener.Invoke(AdapterPosition);
            };

            // The cuadrilla line follows the static login role as it is when the holder is
            // created, so a later role change does not reach existing holders.
            if (!Cls_Login.IsSupervisor) cuadrilla.Gone(); else cuadrilla.Visible();

			if (IsForceScreen)
			{

				actMarker.Click += delegate
				{	
					markListener.Invoke(AdapterPosition);
				};
			}
        }
    }
}
