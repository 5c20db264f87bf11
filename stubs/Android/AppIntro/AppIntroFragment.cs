// Stand-in for the Java AppIntro library (com.github.zalrolia.appintro.AppIntroBaseFragment, AppIntroFragment): written from the binding's calls.
// Namespace Android.StandIn.AppIntro (not "AppIntro" after the folder): a global namespace "AppIntro" would hide the
// binding's class AppIntro from the app's `class DisclosureActivity : AppIntro`.
using Java.Interop;

namespace Android.StandIn.AppIntro
{
    /// <summary>The Java side of a slide: what it shows.</summary>
    [JavaClass("com/github/zalrolia/appintro/AppIntroBaseFragment")]
    public class AppIntroBaseFragment
    {
        public string Title { get; set; }

        public string TitleTypeface { get; set; }

        public string Description { get; set; }

        public string DescTypeface { get; set; }

        public int ImageDrawable { get; set; }

        public int BgColor { get; set; }

        public int TitleColor { get; set; }

        public int DescColor { get; set; }
    }

    [JavaClass("com/github/zalrolia/appintro/AppIntroFragment")]
    public class AppIntroFragment : AppIntroBaseFragment
    {
        [JavaMember("newInstance.(Ljava/lang/CharSequence;Ljava/lang/String;Ljava/lang/CharSequence;Ljava/lang/String;IIII)Lcom/github/zalrolia/appintro/AppIntroFragment;")]
        public static AppIntroFragment newInstance(string title, string titleTypeface, string description, string descTypeface, int imageDrawable,
            int bgColor, int titleColor, int descColor)
        {
            AppIntroFragment slide = new AppIntroFragment();
            slide.Title = title;
            slide.TitleTypeface = titleTypeface;
            slide.Description = description;
            slide.DescTypeface = descTypeface;
            slide.ImageDrawable = imageDrawable;
            slide.BgColor = bgColor;
            slide.TitleColor = titleColor;
            slide.DescColor = descColor;
            return slide;
        }
    }
}
