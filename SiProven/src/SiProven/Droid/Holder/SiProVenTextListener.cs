using Android.Text;

using SiProven.Droid.Events;
using SiProVen.Shared.Entities;

using System;

namespace SiProven.Droid.Holder
{
    /// <summary>
    /// Text watcher for one survey answer field; writes the typed text into the bound question and
    /// raises the formula callback for numeric questions that feed a formula.
    /// </summary>
    public class SiProVenTextListener : Java.Lang.Object, ITextWatcher
    {
        public bool IsNumeric { get; set; }

        public Pregunta Question { get; set; }

        public SiProVenTextListener(bool isnumeric,
            Action<FormulaEventArgs> OnExpressionItemChanged)
        {
            IsNumeric = isnumeric;
            this.OnExpressionItemChanged = OnExpressionItemChanged;
        }

        public void AfterTextChanged(IEditable s) { }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after) { }

        public Action<FormulaEventArgs> OnExpressionItemChanged;

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            // Recycled holders may not have a question bound yet; edits before binding are
            // ignored.
            if (Question == default) return;
            string text = s.ToString();
            FormulaEventArgs args = new FormulaEventArgs(text, Question.FormulaIndexs);
            if (IsNumeric)
            {
                if (Question.IsList)
                {
                    // Clearing a list-backed numeric field drops list mode but keeps the previous
                    // stored answer.
                    if (string.IsNullOrEmpty(text))
                    {
                        Question.is_list = 0;
                        if (OnExpressionItemChanged != default && Question.IsInFormula) OnExpressionItemChanged(args);
                    }
                    else
                    {
                        // Non-integer text such as "1.5" or "-" leaves both the answer and list
                        // mode unchanged, so no formula update fires.
                        if (int.TryParse(text, out int parsed))
                        {
                            Question.is_list = 0;
                            Question.SetAnswer(text);
                            if (OnExpressionItemChanged != default && Question.IsInFormula) OnExpressionItemChanged(args);
                        }
                    }
                }
                else
                {
                    Question.SetAnswer(text);
                    if (OnExpressionItemChanged != default && Question.IsInFormula) OnExpressionItemChanged(args);
                }
            }
            else Question.SetAnswer(text);
        }
    }
}
