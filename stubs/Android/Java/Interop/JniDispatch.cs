// Stand-in for the Android host (the Java side reached through JNI: method dispatch and the connectors): written from the binding's calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Java.Interop
{
    /// <summary>
    /// Marks a C# class as the replacement of a Java class ("com/github/zalrolia/appintro/AppIntro"). Replacement
    /// classes live in this assembly (Android.StandIn) and are found by reflection on first use; a replacement's
    /// base class stands for the Java superclass.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string jniName)
        {
            JniName = jniName;
        }

        public string JniName { get; }
    }

    /// <summary>
    /// Marks a replacement's method (static or instance) or constructor as the Java member "name.(signature)", the
    /// key the binding passes to JniPeerMembers (e.g. "addSlide.(Landroid/support/v4/app/Fragment;)V"). Reference
    /// arguments arrive as Java objects (see JniHandles); a string parameter receives the argument's text. Java
    /// fields are the replacement's C# fields or properties of the same name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true, Inherited = true)]
    public sealed class JavaMemberAttribute : Attribute
    {
        public JavaMemberAttribute(string encodedMember)
        {
            EncodedMember = encodedMember;
        }

        public string EncodedMember { get; }
    }

    /// <summary>The Java side: replacement registry, calls into replacements, and calls back into managed overrides.</summary>
    public static class JniDispatch
    {
        private const BindingFlags AnyMember = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
        private static Dictionary<string, Type> replacements;
        private static readonly Dictionary<string, MethodBase> members = new Dictionary<string, MethodBase>();
        private static readonly Dictionary<string, MethodInfo> overrides = new Dictionary<string, MethodInfo>();

        /// <summary>The replacement class registered for a JNI class name, or null.</summary>
        public static Type ReplacementOf(string jniName)
        {
            lock (members)
            {
                if (replacements == null)
                {
                    replacements = new Dictionary<string, Type>();
                    foreach (Type type in typeof(JniDispatch).Assembly.GetTypes())
                    {
                        JavaClassAttribute attribute = type.GetCustomAttribute<JavaClassAttribute>(false);
                        if (attribute != null)
                        {
                            replacements[attribute.JniName] = type;
                        }
                    }
                }
                replacements.TryGetValue(jniName, out Type replacement);
                return replacement;
            }
        }

        /// <summary>Creates the Java object for a managed type: an instance of the replacement of the nearest
        /// registered Java class in its base chain (an ACW would extend that class), else a plain JavaObject.</summary>
        public static object NewInstance(Type managedType, string signature, object[] args)
        {
            string first = null;
            for (Type type = managedType; type != null; type = type.BaseType)
            {
                string name = RegisterOf(type)?.Name;
                if (name == null)
                {
                    continue;
                }
                first = first ?? name;
                if (ReplacementOf(name) != null)
                {
                    return NewInstance(name, signature, args);
                }
            }
            return new JavaObject(JniClass.ForName(first ?? "java/lang/Object"));
        }

        public static object NewInstance(string jniName, string signature, object[] args)
        {
            Type replacement = ReplacementOf(jniName);
            if (replacement == null)
            {
                return new JavaObject(JniClass.ForName(jniName));
            }
            foreach (ConstructorInfo constructor in replacement.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (constructor.GetParameters().Length == args.Length)
                {
                    return Call(constructor, null, args);
                }
            }
            throw new MissingMethodException(jniName + ".<init>" + signature + " has no replacement");
        }

        /// <summary>
        /// A call of a Java instance method as Java makes it (virtual): when the object's managed peer is of a
        /// managed class that overrides the method (one that Java would reach through the class's ACW), the call
        /// goes through the binding's connector (GetXxxHandler -> n_Xxx) to the most-derived managed override;
        /// otherwise the replacement's implementation runs. Replacements use this to call their own overridable
        /// methods, e.g. JniDispatch.CallVirtual(this, "onDonePressed.(Landroid/support/v4/app/Fragment;)V", slide).
        /// </summary>
        public static object CallVirtual(object target, string encodedMember, params object[] args)
        {
            Java.Lang.Object peer = JniHandles.PeerOf(target);
            if (peer != null && !ReferenceEquals(peer, target))
            {
                MethodInfo declaration = ManagedOverride(peer.GetType(), encodedMember);
                if (declaration != null)
                {
                    return CallConnector(declaration, target, args);
                }
            }
            return CallNonvirtual(target, encodedMember, args);
        }

        /// <summary>A call of the Java implementation itself (what a managed base.Xxx() call reaches).</summary>
        public static object CallNonvirtual(object target, string encodedMember, object[] args)
        {
            return Call(Member(target.GetType(), encodedMember), target, args);
        }

        public static object CallStatic(string jniName, string encodedMember, object[] args)
        {
            Type replacement = ReplacementOf(jniName) ?? throw new MissingMethodException(jniName + " has no replacement");
            return Call(Member(replacement, encodedMember), null, args);
        }

        public static object GetField(object target, string encodedMember)
        {
            string name = encodedMember.Substring(0, encodedMember.IndexOf('.'));
            if (target is JavaObject plain)
            {
                plain.Fields.TryGetValue(name, out object value);
                return value;
            }
            MemberInfo field = Field(target.GetType(), name);
            return field is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)field).GetValue(target);
        }

        public static void SetField(object target, string encodedMember, object value)
        {
            string name = encodedMember.Substring(0, encodedMember.IndexOf('.'));
            if (target is JavaObject plain)
            {
                plain.Fields[name] = value;
                return;
            }
            MemberInfo field = Field(target.GetType(), name);
            if (field is FieldInfo f)
            {
                f.SetValue(target, Convert(value, f.FieldType));
            }
            else
            {
                ((PropertyInfo)field).SetValue(target, Convert(value, ((PropertyInfo)field).PropertyType));
            }
        }

        /// <summary>The Java class of a Java object.</summary>
        public static JniClass ClassOf(object javaObject)
        {
            if (javaObject is JavaObject plain)
            {
                return plain.Class;
            }
            if (javaObject is string)
            {
                return JniClass.ForName("java/lang/String");
            }
            for (Type type = javaObject.GetType(); type != null; type = type.BaseType)
            {
                string name = type.GetCustomAttribute<JavaClassAttribute>(false)?.JniName ?? RegisterOf(type)?.Name;
                if (name != null)
                {
                    return JniClass.ForName(name);
                }
            }
            return JniClass.ForName("java/lang/Object");
        }

        public static bool IsInstanceOf(object javaObject, JniClass jniClass)
        {
            if (javaObject == null || ClassOf(javaObject).Name == jniClass.Name)
            {
                return true;
            }
            if (jniClass.Replacement != null && jniClass.Replacement.IsInstanceOfType(javaObject))
            {
                return true;
            }
            Type managed = javaObject.GetType();
            foreach (Type i in managed.GetInterfaces())
            {
                if (RegisterOf(i)?.Name == jniClass.Name)
                {
                    return true;
                }
            }
            for (Type t = managed; t != null; t = t.BaseType)
            {
                if (RegisterOf(t)?.Name == jniClass.Name)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The managed object for a Java object, as GetObject&lt;T&gt; returns it: its peer when it has one, else a
        /// new peer made through the (IntPtr, JniHandleOwnership) constructor of `type` (of the invoker named by an
        /// interface's [Register], or of "XxxInvoker" for an abstract class) on the given handle.
        /// </summary>
        public static Java.Lang.Object ToManaged(object javaObject, IntPtr handle, Android.Runtime.JniHandleOwnership transfer, Type type)
        {
            Java.Lang.Object peer = JniHandles.PeerOf(javaObject);
            if (peer != null)
            {
                if (transfer == Android.Runtime.JniHandleOwnership.TransferLocalRef)
                {
                    JniHandles.Delete(handle);
                }
                return peer;
            }
            if (javaObject is string text && type.IsAssignableFrom(typeof(Java.Lang.String)))
            {
                if (transfer == Android.Runtime.JniHandleOwnership.TransferLocalRef)
                {
                    JniHandles.Delete(handle);
                }
                return new Java.Lang.String(text);
            }
            Type peerType = type;
            if (type.IsInterface)
            {
                string invoker = RegisterOf(type)?.Connector;
                peerType = invoker == null ? null : type.Assembly.GetType(invoker.Replace('/', '+'));
            }
            else if (type.IsAbstract)
            {
                peerType = type.Assembly.GetType(type.FullName + "Invoker");
            }
            if (peerType == null)
            {
                throw new InvalidCastException("No managed peer type for " + ClassOf(javaObject).Name + " as " + type.FullName);
            }
            return (Java.Lang.Object)Activator.CreateInstance(peerType, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                null, new object[] { handle, transfer }, null);
        }

        /// <summary>The values of JNI arguments, per the signature: primitives boxed, references as Java objects.</summary>
        public static unsafe object[] ReadArguments(string encodedMember, JniArgumentValue* args)
        {
            List<char> kinds = ParameterKinds(encodedMember);
            object[] values = new object[kinds.Count];
            for (int n = 0; n < kinds.Count; n++)
            {
                switch (kinds[n])
                {
                    case 'Z': values[n] = args[n].z; break;
                    case 'I': case 'B': case 'C': case 'S': values[n] = args[n].i; break;
                    case 'J': values[n] = args[n].j; break;
                    case 'F': values[n] = args[n].f; break;
                    case 'D': values[n] = args[n].d; break;
                    default: values[n] = JniHandles.Get(args[n].l); break;
                }
            }
            return values;
        }

        /// <summary>Kinds of the parameters of "name.(signature)" (or of "(signature)"): Z I J F D ... or L for any reference.</summary>
        public static List<char> ParameterKinds(string encodedMember)
        {
            List<char> kinds = new List<char>();
            int p = encodedMember.IndexOf('(') + 1;
            while (p > 0 && encodedMember[p] != ')')
            {
                char c = encodedMember[p];
                if (c == 'L' || c == '[')
                {
                    while (encodedMember[p] == '[')
                    {
                        p++;
                    }
                    if (encodedMember[p] == 'L')
                    {
                        p = encodedMember.IndexOf(';', p);
                    }
                    kinds.Add('L');
                }
                else
                {
                    kinds.Add(c);
                }
                p++;
            }
            return kinds;
        }

        internal sealed class RegisterInfo
        {
            public string Name;
            public string Signature;
            public string Connector;
            public bool DoNotGenerateAcw;
        }

        /// <summary>The [Register] of a type or member, read from its metadata.</summary>
        internal static RegisterInfo RegisterOf(MemberInfo member)
        {
            foreach (CustomAttributeData data in member.GetCustomAttributesData())
            {
                if (data.AttributeType != typeof(Android.Runtime.RegisterAttribute))
                {
                    continue;
                }
                RegisterInfo info = new RegisterInfo();
                info.Name = (string)data.ConstructorArguments[0].Value;
                if (data.ConstructorArguments.Count == 3)
                {
                    info.Signature = (string)data.ConstructorArguments[1].Value;
                    info.Connector = (string)data.ConstructorArguments[2].Value;
                }
                foreach (CustomAttributeNamedArgument named in data.NamedArguments)
                {
                    if (named.MemberName == "DoNotGenerateAcw")
                    {
                        info.DoNotGenerateAcw = (bool)named.TypedValue.Value;
                    }
                }
                return info;
            }
            return null;
        }

        /// <summary>
        /// The bound declaration ([Register(name, signature, connector)]) of the Java method that a managed class
        /// overrides: searched in the managed (non-binding) classes of the type's base chain, i.e. those below the
        /// first class marked DoNotGenerateAcw; null when no managed class overrides it.
        /// </summary>
        private static MethodInfo ManagedOverride(Type type, string encodedMember)
        {
            string key = type.AssemblyQualifiedName + "|" + encodedMember;
            lock (overrides)
            {
                if (overrides.TryGetValue(key, out MethodInfo found))
                {
                    return found;
                }
            }
            MethodInfo result = null;
            for (Type t = type; t != null && result == null; t = t.BaseType)
            {
                RegisterInfo typeRegister = RegisterOf(t);
                if (typeRegister != null && typeRegister.DoNotGenerateAcw)
                {
                    break;
                }
                foreach (MethodInfo method in t.GetMethods(AnyMember))
                {
                    MethodInfo declaration = method.GetBaseDefinition();
                    if (declaration == method)
                    {
                        continue;
                    }
                    RegisterInfo register = RegisterOf(declaration);
                    if (register != null && register.Signature != null && register.Name + "." + register.Signature == encodedMember)
                    {
                        result = declaration;
                        break;
                    }
                }
            }
            lock (overrides)
            {
                overrides[key] = result;
            }
            return result;
        }

        /// <summary>Calls the connector of a bound method as the Java runtime does: GetXxxHandler() gives the
        /// delegate of n_Xxx(jnienv, native__this, args...), called with fresh local references.</summary>
        private static object CallConnector(MethodInfo declaration, object target, object[] args)
        {
            RegisterInfo register = RegisterOf(declaration);
            string handlerName = register.Connector;
            Type holder = declaration.DeclaringType;
            int colon = handlerName.IndexOf(':');
            if (colon >= 0)
            {
                string typeName = handlerName.Substring(colon + 1).Split(',')[0].Trim().Replace('/', '+');
                handlerName = handlerName.Substring(0, colon);
                holder = holder.Assembly.GetType(typeName) ?? Type.GetType(typeName, true);
            }
            MethodInfo handler = holder.GetMethod(handlerName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            Delegate callback = (Delegate)handler.Invoke(null, null);
            ParameterInfo[] parameters = callback.GetType().GetMethod("Invoke").GetParameters();
            List<IntPtr> locals = new List<IntPtr>();
            object[] values = new object[parameters.Length];
            values[0] = IntPtr.Zero;
            values[1] = JniHandles.NewRef(target);
            locals.Add((IntPtr)values[1]);
            for (int n = 2; n < parameters.Length; n++)
            {
                if (parameters[n].ParameterType == typeof(IntPtr))
                {
                    IntPtr local = JniHandles.NewRef(args[n - 2]);
                    locals.Add(local);
                    values[n] = local;
                }
                else
                {
                    values[n] = Convert(args[n - 2], parameters[n].ParameterType);
                }
            }
            try
            {
                object result = callback.DynamicInvoke(values);
                if (result is IntPtr returned)
                {
                    object javaResult = JniHandles.Get(returned);
                    JniHandles.Delete(returned);
                    return javaResult;
                }
                return result;
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            finally
            {
                foreach (IntPtr local in locals)
                {
                    JniHandles.Delete(local);
                }
            }
        }

        private static MethodBase Member(Type type, string encodedMember)
        {
            string key = type.AssemblyQualifiedName + "|" + encodedMember;
            lock (members)
            {
                if (members.TryGetValue(key, out MethodBase found))
                {
                    return found;
                }
            }
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(AnyMember))
                {
                    foreach (JavaMemberAttribute attribute in method.GetCustomAttributes<JavaMemberAttribute>(false))
                    {
                        if (attribute.EncodedMember == encodedMember)
                        {
                            lock (members)
                            {
                                members[key] = method;
                            }
                            return method;
                        }
                    }
                }
            }
            throw new MissingMethodException("The stand-in's " + type.FullName + " has no Java member " + encodedMember);
        }

        private static MemberInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MemberInfo field = (MemberInfo)t.GetField(name, AnyMember) ?? t.GetProperty(name, AnyMember);
                if (field != null)
                {
                    return field;
                }
            }
            throw new MissingFieldException("The stand-in's " + type.FullName + " has no Java field " + name);
        }

        private static object Call(MethodBase method, object target, object[] args)
        {
            ParameterInfo[] parameters = method.GetParameters();
            object[] values = new object[parameters.Length];
            for (int n = 0; n < values.Length; n++)
            {
                values[n] = Convert(args[n], parameters[n].ParameterType);
            }
            try
            {
                return method is ConstructorInfo constructor ? constructor.Invoke(values) : method.Invoke(target, values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            if (type == typeof(string))
            {
                return value.ToString();
            }
            if (type.IsPrimitive)
            {
                return System.Convert.ChangeType(value, type);
            }
            Java.Lang.Object peer = JniHandles.PeerOf(value);
            if (peer != null && type.IsInstanceOfType(peer))
            {
                return peer;
            }
            return value;
        }
    }
}
