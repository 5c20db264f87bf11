// Stand-in for the Java AppIntro library (com.github.zalrolia.appintro.AppIntroBase, AppIntro): written from the binding's calls.
// Namespace Android.StandIn.AppIntro: see AppIntroFragment.cs.
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Java.Interop;

namespace Android.StandIn.AppIntro
{
    /// <summary>
    /// The Java side of an AppIntro activity. It keeps the slides and shows, on the activity's screen, the current
    /// slide (title, description, image, colours) and the done button with the text and colour SetDoneText /
    /// SetColorDoneText gave. The views take the ids "title", "description", "image" and "done" when the app's
    /// Resource has ids of those names; the done button's Tag and ContentDescription are also "done", so the console
    /// finds it either way. A press on done (Click / PerformClick) calls onDonePressed(current slide) virtually, as
    /// Java does: a managed override (DisclosureActivity.OnDonePressed) runs through the binding's connector.
    /// The screen is built when the activity first calls into this side (there is no pager: one slide shows).
    /// </summary>
    [JavaClass("com/github/zalrolia/appintro/AppIntroBase")]
    public class AppIntroBase
    {
        public const string DoneTag = "done";
        private readonly List<AppIntroBaseFragment> slides = new List<AppIntroBaseFragment>();
        private bool progressButtonEnabled = true;
        private LinearLayout screen;
        private TextView title;
        private TextView description;
        private ImageView image;
        private Button done;

        /// <summary>Java field baseProgressButtonEnabled: whether the done button shows.</summary>
        protected bool baseProgressButtonEnabled
        {
            get { return progressButtonEnabled; }
            set { progressButtonEnabled = value; Show(); }
        }

        public IReadOnlyList<AppIntroBaseFragment> Slides => slides;

        public int CurrentItem { get; protected set; }

        protected string DoneText { get; set; } = "DONE";

        protected int? DoneTextColor { get; set; }

        [JavaMember("addSlide.(Landroid/support/v4/app/Fragment;)V")]
        public virtual void addSlide(AppIntroBaseFragment fragment)
        {
            slides.Add(fragment);
            Show();
        }

        /// <summary>Java's implementation does nothing: the activity's override decides what done means.</summary>
        [JavaMember("onDonePressed.(Landroid/support/v4/app/Fragment;)V")]
        public virtual void onDonePressed(AppIntroBaseFragment currentFragment)
        {
        }

        /// <summary>The done button's click: onDonePressed(currentFragment) through Java's virtual dispatch.</summary>
        protected void DonePressed()
        {
            AppIntroBaseFragment current = CurrentItem < slides.Count ? slides[CurrentItem] : null;
            JniDispatch.CallVirtual(this, "onDonePressed.(Landroid/support/v4/app/Fragment;)V", current);
        }

        protected void Show()
        {
            Activity activity = JniHandles.PeerOf(this) as Activity;
            if (activity == null)
            {
                return;
            }
            if (screen == null)
            {
                screen = new LinearLayout(activity);
                title = new TextView(activity, null);
                description = new TextView(activity, null);
                image = new ImageView(activity, null);
                done = new Button(activity, null);
                SetId(title, "title");
                SetId(description, "description");
                SetId(image, "image");
                SetId(done, DoneTag);
                done.Tag = DoneTag;
                done.ContentDescription = DoneTag;
                done.Click += (sender, e) => DonePressed();
                screen.AddView(image);
                screen.AddView(title);
                screen.AddView(description);
                screen.AddView(done);
                activity.SetContentView(screen);
            }
            if (CurrentItem < slides.Count)
            {
                AppIntroBaseFragment slide = slides[CurrentItem];
                title.Text = slide.Title;
                title.SetTextColor(new Android.Graphics.Color(slide.TitleColor));
                description.Text = slide.Description;
                description.SetTextColor(new Android.Graphics.Color(slide.DescColor));
                image.SetImageResource(slide.ImageDrawable);
                screen.SetBackgroundColor(new Android.Graphics.Color(slide.BgColor));
            }
            done.Text = DoneText;
            if (DoneTextColor.HasValue)
            {
                done.SetTextColor(new Android.Graphics.Color(DoneTextColor.Value));
            }
            done.Visibility = progressButtonEnabled && slides.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        private static void SetId(View view, string name)
        {
            int id = Phone.Resources == null ? 0 : Phone.Resources.GetId(name);
            if (id != 0)
            {
                view.Id = id;
            }
        }
    }

    [JavaClass("com/github/zalrolia/appintro/AppIntro")]
    public class AppIntro : AppIntroBase
    {
        /// <summary>No layout resource: the screen is built in code (AppIntroBase.Show).</summary>
        [JavaMember("getLayoutId.()I")]
        public virtual int getLayoutId()
        {
            return 0;
        }

        [JavaMember("setDoneText.(Ljava/lang/CharSequence;)V")]
        public virtual void setDoneText(string text)
        {
            DoneText = text;
            Show();
        }

        [JavaMember("setColorDoneText.(I)V")]
        public virtual void setColorDoneText(int colorDoneText)
        {
            DoneTextColor = colorDoneText;
            Show();
        }
    }
}
