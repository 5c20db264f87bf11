/*
 * Abstract base for question rows. Construction calls OnCreate so a subclass can inflate its
 * content. When inflation finishes, the shared controls are found, and then the subclass's Bind
 * and Init run in that order.
 */
using Android.Content;
using Android.Util;
using Android.Widget;

namespace SiProven.Droid.UI
{
    public abstract class QuestionView : LinearLayout
    {
        public ImageView _imgRequiredIndicator { get; private set; }
        public ImageView _imgError { get; private set; }
        public TextView _lblQuestionText { get; private set; }

        public QuestionView(Context context) : base(context)
        {
            if (!this.IsInEditMode)
            {
                // OnCreate is a virtual call from the base constructor, so it runs before the
                // subclass's own constructor body.
                this.OnCreate();
            }
        }

        public QuestionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            if (!this.IsInEditMode)
            {
                this.OnCreate();
            }
        }

        public QuestionView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
            if (!this.IsInEditMode)
            {
                this.OnCreate();
            }
        }

        public abstract void OnCreate();
        public abstract void Bind();
        public abstract void Init();

        void BindCommonControls()
        {
            _imgRequiredIndicator = FindViewById<ImageView>(Resource.Id.imgRequiredIndicator);
            _imgError = FindViewById<ImageView>(Resource.Id.imgError);
            _lblQuestionText = FindViewById<TextView>(Resource.Id.lblQuestionText);
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // Order matters: Init works with the controls Bind has just found, and both can use
            // the common controls bound first.
            BindCommonControls();
            Bind();
            Init();
        }
    }
}
