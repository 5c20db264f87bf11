/*
 * Shows activities in a RecyclerView with date separator rows between them and supports text
 * search. GetItemViewType picks the row kind from each item's runtime type: ActividadListado
 * entries are drawn by ActividadHolder, and anything else is drawn as a DateHeader by
 * SeparatorHolder. GroupByDate builds that mixed list, and the ActivityFilter created in the
 * constructor narrows the activities and regroups them. IsForceScreen is handed to each holder and
 * shows or hides the per-row check box.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using SiProVen.Shared.Entities;
using SiProVen.Shared.Queries;
using SiProven.Droid.Base;
using SiProven.Droid.FrameWork;
using SiProven.Droid.Holder;
using Filter = Android.Widget.Filter;

namespace SiProven.Droid.Adapter
{
    public class ActivityAdapter : BaseRecyclerAdapter, global::Android.Widget.IFilterable
    {
        public bool IsForceScreen { get; set; }
        /// <summary>
        /// This is the unfiltered list. It stays null here until ActivityFilter first fills it from
        /// Items, so that later searches start from the full list rather than from the last result.
        /// </summary>
        public List<QueryResult> AllItems { get; set; }
        public ActivityAdapter(Context context, List<QueryResult> items, bool isForceScreen) : base(context, items)
        {
            Filter = new ActivityFilter(this);
            IsForceScreen = isForceScreen;
        }

        public override int GetItemViewType(int position)
        {
            if (Items[position] is ActividadListado)
                return (int)Type.ActivityRow;

            return (int)Type.HeaderRow;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            switch ((Type)viewType)
            {
                case Type.HeaderRow:
                    return new SeparatorHolder(LayoutInflater.From(context).Inflate(Resource.Layout.cell_separator, parent, false), 0);
                case Type.ActivityRow:
                    return new ActividadHolder(LayoutInflater.From(context).Inflate(Resource.Layout.cell_activity, parent, false), OnClick, OnMarkItemClick, IsForceScreen);
            }

            return null;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var result = Items[position];

            if (result is ActividadListado)
            {
                var item = result as ActividadListado;
                var _holder = holder as ActividadHolder;
                _holder.IsForceScreen = IsForceScreen;
                _holder.title.Text = item.Title;
                Cls_Utils.SetTextColor(_holder.title, item.IsLocal ? Resource.Color.colorPrimary : global::Android.Resource.Color.White);
                _holder.procesoName.Text = item.SubTitle;
                _holder.procesoAddress.Text = item.calle;

                // The crew name row is shown only to supervisors.
                if (Cls_Login.IsSupervisor == false)
                    Cls_Utils.Gone(_holder.cuadrilla);
                else
                {
                    Cls_Utils.Visible(_holder.cuadrilla);
                    _holder.cuadrilla.Text = item.cuadrilla_nombre;
                }

                // The current activity gets a location pin; any other activity shows a check if it
                // is reported and an incomplete circle if not.
                if (item.current)
                {
                    _holder.marked.SetImageResource(Resource.Drawable.baseline_location_on_24);
                }
                else
                {
                    _holder.marked.SetImageResource(item.Autorizada == Actividad.Status.Reportada ? Resource.Drawable.check : Resource.Drawable.incomplete_circle);
                }

                // A sync value of 1 selects the upload icon; any other value shows the refresh
                // icon.
                _holder.uploaded.SetImageResource((item.sync == 1) ? Resource.Drawable.ic_cloud_upload_24 : Resource.Drawable.ic_refresh_24px);
                _holder.actMarker.Visibility = IsForceScreen ? ViewStates.Visible : ViewStates.Gone;
                _holder.actMarker.Checked = item.marked;


            }
            else
            {
                var item = result as DateHeader;
                var _holder = holder as SeparatorHolder;
                _holder.Label.Text = item.Time;
            }
        }

        public global::Android.Widget.Filter Filter { get; protected set; }

        /// <summary>
        /// Every item must be an ActividadListado, because the foreach casts each one. A header
        /// goes before the first item and wherever the raw fecha_planeada string differs from the
        /// previous item's. Only adjacent runs merge, so dates A, A, B, A give headers A, B, A. An
        /// empty date leaves date empty, so the next item gets a header as well.
        /// </summary>
        public static List<QueryResult> GroupByDate(List<QueryResult> items)
        {
            string date = null;
            var list = new List<QueryResult>();
            foreach (ActividadListado item in items)
            {
                if (string.IsNullOrEmpty(date))
                    list.Add(new DateHeader(item.fecha_planeada.ToSiProVenFormat()));


                if (!string.IsNullOrEmpty(date) && !date.Equals(item.fecha_planeada))
                    list.Add(new DateHeader(item.fecha_planeada.ToSiProVenFormat()));


                date = item.fecha_planeada;

                list.Add(item);
            }

            return list;
        }
    }
}
