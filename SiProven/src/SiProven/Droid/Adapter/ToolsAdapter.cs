using System;
using System.Collections.Generic;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using SiProven.Droid.Common.Entities;
using SiProven.Droid.FrameWork;

namespace SiProven.Droid.Adapter
{
    /// <summary>
    /// Grid of the tools: each tile is its title under its icon, shown disabled when the tool is
    /// not available. The list is the caller's, so changes to Enable show after a notify call.
    /// </summary>
    public class ToolsAdapter : RecyclerView.Adapter
    {
        public List<ItemTool> Items { get; private set; }

        public event EventHandler<int> ItemClick;

        public ToolsAdapter(List<ItemTool> items)
        {
            Items = items;
        }

        public override int ItemCount => Items?.Count ?? 0;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var tile = new TextView(parent.Context, null);
            return new ToolHolder(tile, position => ItemClick?.Invoke(this, position));
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var tool = Items[position];
            var tile = (holder as ToolHolder).Tile;
            tile.Id = tool.Id;
            tile.Text = tool.Title;
            tile.SetCompoundDrawablesWithIntrinsicBounds(null, Cls_Utils.GetDrawable(tile.Context, tool.Icon), null, null);
            tile.Enabled = tool.Enable;
        }

        private class ToolHolder : RecyclerView.ViewHolder
        {
            public TextView Tile { get; private set; }

            public ToolHolder(TextView itemView, Action<int> listener) : base(itemView)
            {
                Tile = itemView;
                Tile.Click += delegate
                {
                    listener(AdapterPosition);
                };
            }
        }
    }
}
