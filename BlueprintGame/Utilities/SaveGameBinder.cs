/*
 * Restricts which types the BinaryFormatter may create while loading options and save games. Each
 * requested type is resolved and then checked: arrays by their element type and generics by their
 * definition and every type argument. Game-assembly types, primitives and enums pass. Framework
 * types pass only when their assembly and full name are listed. Anything else throws
 * SerializationException and ends the load.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using BlueprintGame.Entities;
using BlueprintGame.ResLib.Enums;

namespace BlueprintGame.Utilities
{
    /// <summary>
    /// Lets the BinaryFormatter make only the types that the options and the save games hold: the game's
    /// entities, primitives, enums and the framework types below. Any other type stops the load.
    /// </summary>
    public class SaveGameBinder : SerializationBinder
    {
        private static readonly Assembly[] GameAssemblies = { typeof(WorldData).Assembly, typeof(ScreenCanvas).Assembly };
        private static readonly Assembly[] FrameworkAssemblies = { typeof(object).Assembly, typeof(Bitmap).Assembly, typeof(DataTable).Assembly };

        private static readonly string[] FrameworkTypes =
        {
            "System.String", "System.TimeSpan", "System.DateTime", "System.Guid", "System.Version", "System.Nullable`1",
            "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.KeyValuePair`2",
            "System.Collections.Generic.IEqualityComparer`1", "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Collections.Generic.EnumEqualityComparer`1", "System.Collections.Generic.ObjectEqualityComparer`1",
            "System.Data.DataTable", "System.Drawing.Image", "System.Drawing.Bitmap", "System.Drawing.Color", "System.Drawing.Size"
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            // throwOnError is true, so a type that cannot be resolved throws here before it is
            // checked.
            Type type = Type.GetType($"{typeName}, {assemblyName}", true);
            if (!IsAllowed(type)) throw new SerializationException($"{typeName} is not a type of the game's files.");
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // An array is allowed when its element type is, so List<Room>[] is checked as
            // List<Room>.
            if (type.IsArray) return IsAllowed(type.GetElementType());

            // && binds tighter than ||, so a framework type needs both a listed assembly and a
            // listed name. A generic is named by its definition, such as List`1.
            bool allowed = GameAssemblies.Contains(type.Assembly) || type.IsPrimitive || type.IsEnum
                || FrameworkAssemblies.Contains(type.Assembly) && FrameworkTypes.Contains((type.IsGenericType ? type.GetGenericTypeDefinition() : type).FullName);
            // Every type argument is checked recursively, so Dictionary<string, Room> needs string
            // and Room to pass as well.
            return allowed && type.GetGenericArguments().All(IsAllowed);
        }
    }
}
