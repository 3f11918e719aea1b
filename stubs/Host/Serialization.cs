// Stand-in for the measurement host's component serialization: version attributes and the
// host's formatter surrogates that write each versionable object's version and keep the
// application reference pointing at the running host.
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Vector.CANalyzer.Serialization
{
    /// <summary>Gives a serializable class the version that the host stores with each of its objects.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class VersionableAttribute : Attribute
    {
        public VersionableAttribute(ushort major, ushort minor, ushort patch)
        {
            Version = SerializationVersion.MakeVersion(major, minor, patch);
        }

        public SerializationVersion Version { get; }
    }

    [Serializable]
    public class SerializationVersion
    {
        public SerializationVersion(int major, int minor, int patch)
        {
            Major = major;
            Minor = minor;
            Patch = patch;
        }

        public int Major { get; }
        public int Minor { get; }
        public int Patch { get; }

        public static SerializationVersion MakeVersion(int major, int minor, int patch)
        {
            return new SerializationVersion(major, minor, patch);
        }

        public bool IsGreaterOrEqualTo(SerializationVersion other)
        {
            if (Major != other.Major)
                return Major > other.Major;
            if (Minor != other.Minor)
                return Minor > other.Minor;
            return Patch >= other.Patch;
        }

        public override string ToString()
        {
            return Major + "." + Minor + "." + Patch;
        }
    }

    /// <summary>
    /// Chooses the host's surrogates: one for the application (it is never written; reading it
    /// gives the host that opens the stream) and one for every [Versionable] ISerializable type.
    /// </summary>
    internal sealed class HostSurrogateSelector : SurrogateSelector
    {
        private readonly HostApplication mHost;

        internal HostSurrogateSelector(HostApplication host)
        {
            mHost = host;
        }

        public override ISerializationSurrogate GetSurrogate(Type type, StreamingContext context, out ISurrogateSelector selector)
        {
            selector = this;
            if (typeof(HostApplication).IsAssignableFrom(type))
                return new ApplicationSurrogate(mHost);
            if (typeof(ISerializable).IsAssignableFrom(type) && type.IsDefined(typeof(VersionableAttribute), false))
                return new VersionableSurrogate();
            return base.GetSurrogate(type, context, out selector);
        }
    }

    internal sealed class ApplicationSurrogate : ISerializationSurrogate
    {
        private readonly HostApplication mHost;

        internal ApplicationSurrogate(HostApplication host)
        {
            mHost = host;
        }

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            return mHost;
        }
    }

    /// <summary>Writes the object's data plus "SerializationVersion"; reads it back through the (info, context) constructor.</summary>
    internal sealed class VersionableSurrogate : ISerializationSurrogate
    {
        private const string VersionKey = "SerializationVersion";

        public void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
        {
            ((ISerializable)obj).GetObjectData(info, context);
            foreach (SerializationEntry entry in info)
            {
                if (entry.Name == VersionKey)
                    return;
            }
            VersionableAttribute attribute = (VersionableAttribute)obj.GetType().GetCustomAttribute(typeof(VersionableAttribute), false);
            info.AddValue(VersionKey, attribute.Version);
        }

        public object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
        {
            ConstructorInfo constructor = obj.GetType().GetConstructor(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
            if (constructor == null)
                throw new SerializationException(obj.GetType() + " has no (SerializationInfo, StreamingContext) constructor.");
            try
            {
                constructor.Invoke(obj, new object[] { info, context });
            }
            catch (TargetInvocationException e)
            {
                throw new SerializationException(obj.GetType() + " could not be restored: " + e.InnerException.Message, e.InnerException);
            }
            return obj;
        }
    }
}
