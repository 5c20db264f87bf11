// Stand-in for the Android host (Java.Interop.JniPeerMembers): written from the binding's calls.
using System;

namespace Java.Interop
{
    /// <summary>
    /// The members of one bound Java class. Each "name.(signature)" goes to the Java side (JniDispatch): the C#
    /// replacement registered for the class name, or, for a virtual call on an object whose managed class overrides
    /// the method, the managed override through the binding's connector.
    /// </summary>
    public partial class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            InstanceFields = new JniInstanceFields(this);
            StaticMethods = new JniStaticMethods(this);
        }

        public JniType JniPeerType { get; }

        public Type ManagedPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }

        public JniInstanceFields InstanceFields { get; }

        public JniStaticMethods StaticMethods { get; }

        private static object Target(IJavaPeerable self)
        {
            return JniHandles.Get(self.PeerReference.Handle);
        }

        public sealed partial class JniInstanceMethods
        {
            private readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
            {
                object[] args = JniDispatch.ReadArguments(constructorSignature, parameters);
                return new JniObjectReference(JniHandles.NewRef(JniDispatch.NewInstance(declaringType, constructorSignature, args)));
            }

            /// <summary>The Java constructor already ran in StartCreateInstance; this binds the Java object to its peer.</summary>
            public unsafe void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
                if (self is Java.Lang.Object peer)
                {
                    JniHandles.SetPeer(Target(self), peer);
                }
            }

            public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                Invoke(encodedMember, self, parameters, false);
            }

            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (bool)Invoke(encodedMember, self, parameters, false);
            }

            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (int)Invoke(encodedMember, self, parameters, false);
            }

            public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniNoArguments parameters)
            {
                return InvokeVirtualBooleanMethod(encodedMember, self, (JniArgumentValue*)null);
            }

            public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaPeerable self, JniNoArguments parameters)
            {
                return InvokeVirtualInt32Method(encodedMember, self, (JniArgumentValue*)null);
            }

            public unsafe int InvokeAbstractInt32Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return (int)Invoke(encodedMember, self, parameters, true);
            }

            public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
            {
                return new JniObjectReference(JniHandles.NewRef(Invoke(encodedMember, self, parameters, false)));
            }

            /// <summary>
            /// As Java.Interop does: a call on an object whose type is the bound type itself is virtual; on a managed
            /// subclass (the base.Xxx() of an override) it is nonvirtual, so it runs the Java implementation and does
            /// not come back to the override.
            /// </summary>
            private unsafe object Invoke(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters, bool isAbstract)
            {
                object target = Target(self);
                object[] args = JniDispatch.ReadArguments(encodedMember, parameters);
                if (isAbstract || self.GetType() == members.ManagedPeerType)
                {
                    return JniDispatch.CallVirtual(target, encodedMember, args);
                }
                return JniDispatch.CallNonvirtual(target, encodedMember, args);
            }
        }

        public sealed partial class JniStaticMethods
        {
            private readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
            {
                object[] args = JniDispatch.ReadArguments(encodedMember, parameters);
                return new JniObjectReference(JniHandles.NewRef(JniDispatch.CallStatic(members.JniPeerType.Name, encodedMember, args)));
            }
        }

        public sealed partial class JniInstanceFields
        {
            internal JniInstanceFields(JniPeerMembers members)
            {
            }

            public bool GetBooleanValue(string encodedMember, IJavaPeerable self)
            {
                return (bool)(JniDispatch.GetField(Target(self), encodedMember) ?? false);
            }

            public int GetInt32Value(string encodedMember, IJavaPeerable self)
            {
                return (int)(JniDispatch.GetField(Target(self), encodedMember) ?? 0);
            }

            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self)
            {
                return new JniObjectReference(JniHandles.NewRef(JniDispatch.GetField(Target(self), encodedMember)));
            }

            public void SetValue(string encodedMember, IJavaPeerable self, bool value)
            {
                JniDispatch.SetField(Target(self), encodedMember, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, int value)
            {
                JniDispatch.SetField(Target(self), encodedMember, value);
            }

            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value)
            {
                JniDispatch.SetField(Target(self), encodedMember, JniHandles.Get(value.Handle));
            }
        }
    }
}
