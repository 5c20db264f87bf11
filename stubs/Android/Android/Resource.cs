// Stand-in for the Android host (the framework's Android.Resource ids): written from this app's calls.
namespace Android
{
    public sealed partial class Resource
    {
        public sealed partial class Animation
        {
            /// <summary>
            /// Ids here are fixed constants; only the ones this app uses are present.
            /// </summary>
            public const int FadeIn = 0x010a0000;
            public const int FadeOut = 0x010a0001;
        }

        public sealed partial class Attribute
        {
            public const int ListDivider = 0x01010214;
            public const int SelectableItemBackground = 0x0101030e;
        }

        public sealed partial class Color
        {
            public const int Black = 0x0106000c;
            public const int White = 0x0106000b;
        }

        public sealed partial class Id
        {
            public const int Content = 0x01020002;
            public const int Home = 0x0102002c;
        }

        public sealed partial class String
        {
            public const int Cancel = 0x01040000;
            public const int No = 0x01040009;
            public const int Ok = 0x0104000a;
            public const int Yes = 0x01040013;
        }

        public sealed partial class Style
        {
            public const int TextAppearanceMediumInverse = 0x01030045;
        }
    }
}
