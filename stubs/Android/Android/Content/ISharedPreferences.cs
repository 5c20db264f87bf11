// Stand-in for the Android host (Android.Content.ISharedPreferences, ISharedPreferencesEditor): written from this app's calls.
namespace Android.Content
{
    public partial interface ISharedPreferences : Android.Runtime.IJavaObject
    {
        bool Contains(string key);

        ISharedPreferencesEditor Edit();

        bool GetBoolean(string key, bool defValue);

        int GetInt(string key, int defValue);

        long GetLong(string key, long defValue);

        float GetFloat(string key, float defValue);

        string GetString(string key, string defValue);
    }

    public partial interface ISharedPreferencesEditor : Android.Runtime.IJavaObject
    {
        void Apply();

        bool Commit();

        ISharedPreferencesEditor Clear();

        ISharedPreferencesEditor PutBoolean(string key, bool value);

        ISharedPreferencesEditor PutInt(string key, int value);

        ISharedPreferencesEditor PutLong(string key, long value);

        ISharedPreferencesEditor PutFloat(string key, float value);

        ISharedPreferencesEditor PutString(string key, string value);

        ISharedPreferencesEditor Remove(string key);
    }
}
