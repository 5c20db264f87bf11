// Stand-in for the Android host (Android.Runtime.JNIEnv): written from the binding's calls.
using System;
using System.Collections.Generic;
using Java.Interop;

namespace Android.Runtime
{
    /// <summary>The raw JNI calls the binding makes, over the stand-in's object table (JniHandles) and Java side (JniDispatch).</summary>
    public static partial class JNIEnv
    {
        private static readonly Dictionary<IntPtr, string> methodIds = new Dictionary<IntPtr, string>();
        private static readonly Dictionary<string, IntPtr> methodIdsByName = new Dictionary<string, IntPtr>();

        public static IntPtr FindClass(string classname)
        {
            return JniHandles.NewRef(JniClass.ForName(classname));
        }

        public static IntPtr GetObjectClass(IntPtr jobject)
        {
            return JniHandles.NewRef(JniDispatch.ClassOf(JniHandles.Get(jobject)));
        }

        public static string GetClassNameFromInstance(IntPtr jobject)
        {
            return JniDispatch.ClassOf(JniHandles.Get(jobject)).Name.Replace('/', '.');
        }

        public static bool IsInstanceOf(IntPtr obj, IntPtr clazz)
        {
            return JniDispatch.IsInstanceOf(JniHandles.Get(obj), (JniClass)JniHandles.Get(clazz));
        }

        public static string GetJniName(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                string name = JniDispatch.RegisterOf(t)?.Name;
                if (name != null)
                {
                    return name;
                }
            }
            return "java/lang/Object";
        }

        /// <summary>A method id names "name.(signature)"; the call dispatches on the object's Java class.</summary>
        public static IntPtr GetMethodID(IntPtr kls, string name, string signature)
        {
            string member = name + "." + signature;
            lock (methodIds)
            {
                if (!methodIdsByName.TryGetValue(member, out IntPtr id))
                {
                    id = new IntPtr(methodIds.Count + 1);
                    methodIds[id] = member;
                    methodIdsByName[member] = id;
                }
                return id;
            }
        }

        public static bool CallBooleanMethod(IntPtr jobject, IntPtr jmethod)
        {
            return (bool)JniDispatch.CallVirtual(JniHandles.Get(jobject), MethodName(jmethod));
        }

        public static void CallVoidMethod(IntPtr jobject, IntPtr jmethod)
        {
            JniDispatch.CallVirtual(JniHandles.Get(jobject), MethodName(jmethod));
        }

        public static IntPtr StartCreateInstance(string jniClassName, string jniCtorSignature, params JValue[] constructorParameters)
        {
            // The constructor arguments are ignored here, unlike the real JNIEnv, which passes
            // them to the Java constructor.
            return JniHandles.NewRef(JniDispatch.NewInstance(jniClassName, jniCtorSignature, new object[0]));
        }

        /// <summary>The Java constructor ran in StartCreateInstance; the peer was bound by its SetHandle.</summary>
        public static void FinishCreateInstance(IntPtr instance, string jniCtorSignature, params JValue[] constructorParameters)
        {
        }

        public static IntPtr NewGlobalRef(IntPtr jobject)
        {
            return JniHandles.NewRef(JniHandles.Get(jobject));
        }

        public static void DeleteGlobalRef(IntPtr jobject)
        {
            JniHandles.Delete(jobject);
        }

        public static void DeleteLocalRef(IntPtr jobject)
        {
            JniHandles.Delete(jobject);
        }

        public static IntPtr NewString(string text)
        {
            return JniHandles.NewRef(text);
        }

        public static string GetString(IntPtr value, JniHandleOwnership transfer)
        {
            object text = JniHandles.Get(value);
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                JniHandles.Delete(value);
            }
            return text?.ToString();
        }

        public static IntPtr ToLocalJniHandle(IJavaObject value)
        {
            return value == null ? IntPtr.Zero : JniHandles.NewRef(JniHandles.JavaSideOf(value));
        }

        /// <summary>A Java String[] is a string[] on the stand-in's Java side.</summary>
        public static IntPtr NewArray(string[] array)
        {
            return array == null ? IntPtr.Zero : JniHandles.NewRef((string[])array.Clone());
        }

        public static Array GetArray(IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
        {
            Array source = (Array)JniHandles.Get(array_ptr);
            if (transfer == JniHandleOwnership.TransferLocalRef)
            {
                JniHandles.Delete(array_ptr);
            }
            if (source == null)
            {
                return null;
            }
            Array result = Array.CreateInstance(element_type, source.Length);
            Array.Copy(source, result, source.Length);
            return result;
        }

        public static void CopyArray(IntPtr src, string[] dest)
        {
            Array.Copy((string[])JniHandles.Get(src), dest, dest.Length);
        }

        public static void CopyArray(string[] src, IntPtr dest)
        {
            Array.Copy(src, (string[])JniHandles.Get(dest), src.Length);
        }

        private static string MethodName(IntPtr jmethod)
        {
            lock (methodIds)
            {
                return methodIds[jmethod];
            }
        }
    }
}
