using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;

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
	/// <remarks>
	/// The preset is one line of XML: a Preset element holding the preset's name, description and
	/// type, around the element of the component. An object is written as an element named by its
	/// type, prefixed "igGauge", whose namespace is its CLR namespace and assembly name joined by a
	/// comma. Its properties that convert to and from text are attributes; its properties that hold
	/// objects or collections are elements prefixed "igGaugeProp", holding the object's properties
	/// or one element per item. No whitespace is written between elements, and XmlWriter writes
	/// tabs and line breaks in attribute values as character references, so the view state filter,
	/// which turns those characters into spaces, changes nothing that matters.
	/// </remarks>
	public sealed class Serializer
	{
		private const string PresetElement = "Preset";
		private const string TypePrefix = "igGauge";
		private const string PropertyPrefix = "igGaugeProp";
		private const string PropertyNamespace = "urn:property";

		private readonly XmlDocument document;

		// The elements of the objects written, by their namespace.
		private readonly Dictionary<string, List<XmlElement>> typeElements = new Dictionary<string, List<XmlElement>>();

		private PresetSerializationFlags flags;

		// The assembly of the type that declares the flags; RestrictType creates types from it alone.
		private Assembly assembly;

		private bool clearCollections;

		private Serializer(XmlDocument document)
		{
			this.document = document;
		}

		/// <summary>
		/// Writes every property of the component that TypeDescriptor says should be serialized.
		/// </summary>
		public static void SavePreset(object component, TextWriter writer, string presetName, string presetDescription, PresetType presetType, bool closeWriter)
		{
			Serializer serializer = new Serializer(new XmlDocument());
			XmlElement preset = serializer.document.CreateElement(PresetElement);
			serializer.document.AppendChild(preset);
			preset.SetAttribute("Name", presetName);
			preset.SetAttribute("Description", presetDescription);
			preset.SetAttribute("Type", presetType.ToString());
			preset.SetAttribute("xmlns:" + PropertyPrefix, PropertyNamespace);
			preset.AppendChild(serializer.SaveObject(component));

			// The namespace used most gets the plain prefix, the others a numbered one, in a fixed order.
			List<string> namespaces = new List<string>(serializer.typeElements.Keys);
			namespaces.Sort(delegate(string x, string y)
			{
				int count = serializer.typeElements[y].Count - serializer.typeElements[x].Count;
				return count != 0 ? count : string.CompareOrdinal(x, y);
			});
			for (int i = 0; i < namespaces.Count; i++)
			{
				string prefix = i == 0 ? TypePrefix : TypePrefix + i.ToString(CultureInfo.InvariantCulture);
				preset.SetAttribute("xmlns:" + prefix, namespaces[i]);
				foreach (XmlElement element in serializer.typeElements[namespaces[i]])
					element.Prefix = prefix;
			}

			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			settings.CloseOutput = closeWriter;
			using (XmlWriter xml = XmlWriter.Create(writer, settings))
			{
				serializer.document.WriteTo(xml);
			}
		}

		/// <summary>
		/// Sets the properties of the component from a preset. With clearCollections the
		/// collections are emptied first, so the preset's items replace the ones already there.
		/// </summary>
		public static void LoadPreset(object component, TextReader reader, bool clearCollections)
		{
			Serializer serializer = new Serializer(new XmlDocument());
			serializer.clearCollections = clearCollections;
			for (Type type = component.GetType(); type != null; type = type.BaseType)
			{
				object[] attributes = type.GetCustomAttributes(typeof(PresetSerializationFlagsAttribute), false);
				if (attributes.Length > 0 && serializer.assembly == null)
					serializer.assembly = type.Assembly;
				foreach (PresetSerializationFlagsAttribute attribute in attributes)
					serializer.flags |= attribute.Flags;
			}

			using (XmlReader xml = XmlReader.Create(reader))
			{
				serializer.document.Load(xml);
			}
			foreach (XmlNode node in serializer.document.DocumentElement.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element != null)
				{
					serializer.LoadObject(component, element);
					break;
				}
			}
		}

		/// <summary>
		/// True for a property that no preset holds.
		/// </summary>
		private static bool IsHidden(PropertyDescriptor property)
		{
			DesignerSerializationVisibilityAttribute visibility = (DesignerSerializationVisibilityAttribute)property.Attributes[typeof(DesignerSerializationVisibilityAttribute)];
			return visibility != null && visibility.Visibility == DesignerSerializationVisibility.Hidden;
		}

		/// <summary>
		/// True for a property written as an element: its contents are saved, not its value.
		/// </summary>
		private static bool IsContent(PropertyDescriptor property)
		{
			return property.IsReadOnly || property.SerializationVisibility == DesignerSerializationVisibility.Content;
		}

		/// <summary>
		/// True for a property written as an attribute: a value set through its converter's text.
		/// </summary>
		private static bool IsText(PropertyDescriptor property)
		{
			return !IsContent(property) && property.Converter.CanConvertFrom(typeof(string)) && property.Converter.CanConvertTo(typeof(string));
		}

		/// <summary>
		/// Makes the element of an object, named by its type.
		/// </summary>
		private XmlElement SaveObject(object value)
		{
			Type type = value.GetType();
			string typeNamespace = type.Namespace + "," + type.Assembly.GetName().Name;
			XmlElement element = this.document.CreateElement(TypePrefix, type.Name, typeNamespace);
			if (!this.typeElements.ContainsKey(typeNamespace))
				this.typeElements[typeNamespace] = new List<XmlElement>();
			this.typeElements[typeNamespace].Add(element);
			this.SaveProperties(element, value);
			return element;
		}

		/// <summary>
		/// Writes the properties of an object into its element.
		/// </summary>
		private void SaveProperties(XmlElement element, object component)
		{
			foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component))
			{
				if (IsHidden(property) || !property.ShouldSerializeValue(component))
					continue;
				object value = property.GetValue(component);
				if (value == null)
					continue;
				if (IsText(property))
				{
					element.SetAttribute(property.Name, property.Converter.ConvertToInvariantString(value));
				}
				else if (IsContent(property))
				{
					XmlElement child = this.document.CreateElement(PropertyPrefix, property.Name, PropertyNamespace);
					IList list = value as IList;
					if (list == null)
						this.SaveProperties(child, value);
					else
					{
						foreach (object item in list)
						{
							if (item != null)
								child.AppendChild(this.SaveObject(item));
						}
					}
					if (child.HasAttributes || child.HasChildNodes)
						element.AppendChild(child);
				}
			}
		}

		/// <summary>
		/// Sets the properties of an object from its element.
		/// </summary>
		private void LoadObject(object component, XmlElement element)
		{
			bool restrictProperties = (this.flags & PresetSerializationFlags.RestrictProperties) != 0;
			PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(component);
			if (this.clearCollections)
			{
				foreach (PropertyDescriptor property in properties)
				{
					if (!IsHidden(property) && property.SerializationVisibility == DesignerSerializationVisibility.Content)
					{
						IList list = property.GetValue(component) as IList;
						if (list != null)
							list.Clear();
					}
				}
			}

			foreach (XmlAttribute attribute in element.Attributes)
			{
				PropertyDescriptor property = attribute.NamespaceURI.Length == 0 ? properties[attribute.LocalName] : null;
				if (property == null || property.IsReadOnly || (restrictProperties && (IsHidden(property) || !IsText(property))))
					continue;
				property.SetValue(component, property.Converter.ConvertFromInvariantString(attribute.Value));
			}

			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				PropertyDescriptor property = child != null && child.NamespaceURI == PropertyNamespace ? properties[child.LocalName] : null;
				if (property == null || (restrictProperties && (IsHidden(property) || !IsContent(property))))
					continue;
				object value = property.GetValue(component);
				IList list = value as IList;
				if (list != null)
					this.LoadItems(list, child);
				else if (value != null)
					this.LoadObject(value, child);
			}
		}

		/// <summary>
		/// Creates the items of a collection from their elements and adds them.
		/// </summary>
		private void LoadItems(IList list, XmlElement element)
		{
			PropertyInfo indexer = list.GetType().GetProperty("Item", new Type[] { typeof(int) });
			Type itemType = indexer != null ? indexer.PropertyType : typeof(object);
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				Type type = child != null ? this.GetItemType(child, itemType) : null;
				if (type == null)
					continue;
				object item = Activator.CreateInstance(type);
				this.LoadObject(item, child);
				list.Add(item);
			}
		}

		/// <summary>
		/// The type an element names, or null when there is none the flags allow: RestrictType allows
		/// only types of the control's own assembly that fit the collection and can be created.
		/// </summary>
		private Type GetItemType(XmlElement element, Type itemType)
		{
			int comma = element.NamespaceURI.IndexOf(',');
			if (comma < 0)
				return null;
			string typeName = element.NamespaceURI.Substring(0, comma) + "." + element.LocalName;
			string assemblyName = element.NamespaceURI.Substring(comma + 1);
			if ((this.flags & PresetSerializationFlags.RestrictType) == 0)
				return Type.GetType(typeName + "," + assemblyName, false);
			if (assemblyName != this.assembly.GetName().Name)
				return null;
			Type type = this.assembly.GetType(typeName, false);
			return type != null && itemType.IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null ? type : null;
		}
	}
}
