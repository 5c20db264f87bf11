// Stand-in for the Android host (Android.Support.V4.App.NotificationCompat): written from this app's calls.
namespace Android.Support.V4.App
{
    public partial class NotificationCompat : Java.Lang.Object
    {
        public partial class Style : Java.Lang.Object
        {
        }

        public partial class BigTextStyle : Style
        {
            public string BigContentTitle { get; private set; }

            public string Text { get; private set; }

            public BigTextStyle()
            {
            }

            public BigTextStyle BigText(string cs)
            {
                Text = cs;
                return this;
            }

            public BigTextStyle SetBigContentTitle(string title)
            {
                BigContentTitle = title;
                return this;
            }
        }

        public partial class Builder : Java.Lang.Object
        {
            readonly string channelId;
            string title;
            string text;
            Style style;

            public Builder(Android.Content.Context context, string channelId)
            {
                this.channelId = channelId;
            }

            /// <summary>
            /// This stub ignores auto-cancel, defaults, ongoing, icon, ticker, content intent and
            /// priority; the real builder records each on the notification.
            /// </summary>
            public Builder SetAutoCancel(bool autoCancel)
            {
                return this;
            }

            public Builder SetContentText(string text)
            {
                this.text = text;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetDefaults(int defaults)
            {
                return this;
            }

            public Builder SetOngoing(bool ongoing)
            {
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetStyle(Style style)
            {
                this.style = style;
                return this;
            }

            public Builder SetTicker(string tickerText)
            {
                return this;
            }

            public Builder SetContentIntent(Android.App.PendingIntent intent)
            {
                return this;
            }

            public Builder SetPriority(int priority)
            {
                return this;
            }

            /// <summary>A big-text style's title and text replace the content title and text, as the expanded view shows them.</summary>
            public Android.App.Notification Build()
            {
                var big = style as BigTextStyle;
                return new Android.App.Notification
                {
                    StandInTitle = big?.BigContentTitle ?? title,
                    StandInText = big?.Text ?? text,
                    StandInChannelId = channelId
                };
            }
        }
    }
}
