/*
 * Survey row for a computed question. Bind evaluates the question's formula against the supplied
 * tokens, formats the result according to its runtime type, then stores it as the question's
 * answer and shows it. Any exception during evaluation or formatting clears the answer and shows
 * the empty placeholder. The row takes no input, so Toggle does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SiProVen.Shared.Application.Expressions;
using SiProVen.Shared.Entities;

namespace SiProven.Droid.Holder
{
    public class FormulaHolder : BaseEncuestaHolder
    {
        public TextView lblResult { get; private set; }

        public FormulaHolder(View itemView, int actividad_id) : base(itemView, actividad_id)
        {
            lblResult = itemView.FindViewById<TextView>(Resource.Id.txt_formula_result);
            Label.SetTextColor(Color.DarkRed);
        }

        public void Bind(Pregunta pregunta, List<FormulaToken> data)
        {
            try
            {
                // {int, double, decimal} represents one of those or error
                var result = Pregunta.UpdateFormula(pregunta.formula, data);
                Type tiporesult = result.GetType();
                // double, decimal, int, bool, char, string, Enum, etc

                string builtResult = string.Empty;

                if (result is int)
                {
                    // "n0" adds group separators and drops decimals, so 12345 prints as "12,345"
                    // in a culture that groups with commas.
                    builtResult = ((int) result).ToString("n0");
                }
                else if (result is decimal)
                {
                    builtResult = ((decimal) result).ToString("0.##");
                }
                else if (result is double)
                {
                    double val = (double) result;
                    // NaN and infinity, for example from a division by zero, give an empty answer
                    // instead of the text "NaN". If any token is selectable, up to 15 decimals are
                    // kept; otherwise at most two, so 2.5 / 3 shows as 0.83.
                    builtResult = double.IsNaN(val) || double.IsInfinity(val)
                        ? string.Empty
                        : data.Any(d => d.isSelectable) ? val.ToString("0.###############") : val.ToString("0.##");
                }
                else if (result is long)
                {
                    // On a whole-number type, "0.##" prints just the integer.
                    builtResult = ((long) result).ToString("0.##");
                }
                else if (result is float)
                {
                    float val = (float) result;
                    builtResult = float.IsNaN(val) || float.IsInfinity(val)
                        ? string.Empty
                        : data.Any(d => d.isSelectable) ? val.ToString("0.###############") : val.ToString("0.##");
                }
                else
                {
                    // Any other type, such as bool or string, falls back to its own ToString.
                    builtResult = result.ToString();
                }

                // The answer is stored from the same string that the label shows, so the saved
                // value and the displayed text match.
                pregunta.SetAnswer(builtResult);
                lblResult.Text = builtResult;
            }
            catch
            {
                // A null result (GetType throws) or an evaluation error both end here. The answer
                // is cleared so a stale value is not kept.
                lblResult.Text = Respuesta.Empty;
                pregunta.SetAnswer(string.Empty);
            }
        }

        public override void Toggle(bool state) { }
    }
}
