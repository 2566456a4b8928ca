using System;
using System.IO;

namespace Infragistics.WebUI.Util.Serialization
{
	/// <summary>
	/// Restrictions that a control puts on the presets loaded into it.
	/// </summary>
	[Flags]
	public enum PresetSerializationFlags
	{
		None = 0,
		RestrictType = 1,
		RestrictProperties = 2,
	}

	/// <summary>
	/// Which properties a preset holds.
	/// </summary>
	public enum PresetType
	{
		All = 0,
	}

	/// <summary>
	/// Puts restrictions on the presets loaded into the control it decorates.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class PresetSerializationFlagsAttribute : Attribute
	{
		private readonly PresetSerializationFlags flags;

		public PresetSerializationFlagsAttribute(PresetSerializationFlags flags)
		{
			this.flags = flags;
		}

		public PresetSerializationFlags Flags
		{
			get { return this.flags; }
		}

		// Several attributes of this type decorate one class, so each is its own instance.
		public override object TypeId
		{
			get { return this; }
		}
	}

	/// <summary>
	/// Saves the properties of a component as a preset and loads them back.
	/// </summary>
	public sealed class Serializer
	{
		private Serializer()
		{
		}

		public static void SavePreset(object component, TextWriter writer, string presetName, string presetDescription, PresetType presetType, bool closeWriter)
		{
		}

		public static void LoadPreset(object component, TextReader reader, bool clearCollections)
		{
		}
	}
}
