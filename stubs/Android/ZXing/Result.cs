// Stand-in for ZXing.Net's ZXing.Result: written from this app's calls.
namespace ZXing
{
    public partial class Result
    {
        public Result(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
