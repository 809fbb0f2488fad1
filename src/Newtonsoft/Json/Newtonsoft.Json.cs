#pragma warning disable 1591

namespace Newtonsoft.Json
{
	/// <summary>
	/// Specifies how constructors are used when initializing objects during deserialization by the <see cref="T:Newtonsoft.Json.JsonSerializer"/>.
	/// </summary>
	public enum ConstructorHandling
	{
		/// <summary>
		/// First attempt to use the public default constructor, then fall back to single paramatized constructor, then to the non-public default constructor.
		/// </summary>
		Default = 0,
		/// <summary>
		/// Json.NET will use a non-public default constructor before falling back to a paramatized constructor.
		/// </summary>
		AllowNonPublicDefaultConstructor = 1,
	}


	/// <summary>
	/// Specifies default value handling options for the <see cref="T:JsonSerializer"/>.
	/// </summary>
	[System.Flags]
	public enum DefaultValueHandling
	{
		/// <summary>
		/// Include members where the member value is the same as the member's default value when serializing objects.
		/// Included members are written to JSON. Has no effect when deserializing.
		/// </summary>
		Include = 0,
		/// <summary>
		/// Ignore members where the member value is the same as the member's default value when serializing objects
		/// so that is is not written to JSON.
		/// This option will ignore all default values (e.g. <c>null</c> for objects and nullable; <c>0</c> for integers,
		/// decimals and floating point numbers; and <c>false</c> for booleans). The default value ignored can be changed by
		/// <see cref="T:System.ComponentModel.DefaultValueAttribute"/> applied to the member.
		/// </summary>
		Ignore = 1,
		/// <summary>
		/// Members with a default value but no JSON will be set to their default value when deserializing.
		/// </summary>
		Populate = 2,
		/// <summary>
		/// Ignore members where the member value is the same as the member's default value when serializing objects
		/// and sets members to their default value when deserializing.
		/// </summary>
		IgnoreAndPopulate = 3,
	}


	/// <summary>
	/// Specifies formatting options for the <see cref="T:JsonTextWriter"/>.
	/// </summary>
	public enum Formatting
	{
		/// <summary>
		/// No special formatting is applied. This is the default.
		/// </summary>
		None = 0,
		/// <summary>
		/// Causes child objects to be indented according to the <see cref="P:JsonTextWriter.Indentation"/> and <see cref="P:JsonTextWriter.IndentChar"/> settings.
		/// </summary>
		Indented = 1,
	}


	/// <summary>
	/// Provides an interface to enable a class to return line and position information.
	/// </summary>
	public interface IJsonLineInfo
	{
		/// <summary>
		/// Gets a value indicating whether the class can return line information.
		/// </summary>
		/// <returns>
		///     <c>true</c> if <see cref="P:Newtonsoft.Json.IJsonLineInfo.LineNumber"/> and <see cref="P:Newtonsoft.Json.IJsonLineInfo.LinePosition"/> can be provided; otherwise, <c>false</c>.
		/// </returns>
		bool HasLineInfo();

		/// <summary>
		/// Gets the current line number.
		/// </summary>
		/// <value>
		/// The current line number or 0 if no line information is available (for example, <see cref="M:Newtonsoft.Json.IJsonLineInfo.HasLineInfo"/> returns <c>false</c>).
		/// </value>
		int LineNumber { get; }

		/// <summary>
		/// Gets the current line position.
		/// </summary>
		/// <value>
		/// The current line position or 0 if no line information is available (for example, <see cref="M:Newtonsoft.Json.IJsonLineInfo.HasLineInfo"/> returns <c>false</c>).
		/// </value>
		int LinePosition { get; }

	}

	/// <summary>
	/// Specifies the member serialization options for the <see cref="T:JsonSerializer"/>.
	/// </summary>
	public enum MemberSerialization
	{
		/// <summary>
		/// All public members are serialized by default. Members can be excluded using <see cref="T:JsonIgnoreAttribute"/>.
		/// This is the default member serialization mode.
		/// </summary>
		OptOut = 0,
		/// <summary>
		/// Only members marked with <see cref="T:JsonPropertyAttribute"/> are serialized.
		/// This member serialization mode can also be set by marking the class with <see cref="T:JsonObjectAttribute"/>.
		/// </summary>
		OptIn = 1,
	}

	/// <summary>
	/// Specifies missing member handling options for the <see cref="T:JsonSerializer"/>.
	/// </summary>
	public enum MissingMemberHandling
	{
		/// <summary>
		/// Ignore a missing member and do not attempt to deserialize it.
		/// </summary>
		Ignore = 0,
		/// <summary>
		/// Throw a <see cref="T:JsonSerializationException"/> when a missing member is encountered during deserialization.
		/// </summary>
		Error = 1,
	}

	/// <summary>
	/// Specifies null value handling options for the <see cref="T:JsonSerializer"/>.
	/// </summary>
	public enum NullValueHandling
	{
		/// <summary>
		/// Include null values when serializing and deserializing objects.
		/// </summary>
		Include = 0,
		/// <summary>
		/// Ignore null values when serializing and deserializing objects.
		/// </summary>
		Ignore = 1,
	}


	/// <summary>
	/// Specifies how object creation is handled by the <see cref="T:JsonSerializer"/>.
	/// </summary>
	public enum ObjectCreationHandling
	{
		/// <summary>
		/// Reuse existing objects, create new objects when needed.
		/// </summary>
		Auto = 0,
		/// <summary>
		/// Only reuse existing objects.
		/// </summary>
		Reuse = 1,
		/// <summary>
		/// Always create new objects.
		/// </summary>
		Replace = 2,
	}


	/// <summary>
	/// Specifies reference handling options for the <see cref="T:JsonSerializer"/>.
	/// Note that references cannot be preserved when a value is set via a non-default constructor such as those that
	/// are decorated with the <see cref="T:Newtonsoft.Json.JsonConstructorAttribute"/>.
	/// </summary>
	[System.Flags]
	public enum PreserveReferencesHandling
	{
		/// <summary>
		/// Do not preserve references when serializing types.
		/// </summary>
		None = 0,
		/// <summary>
		/// Preserve references when serializing into a JSON object structure.
		/// </summary>
		Objects = 1,
		/// <summary>
		/// Preserve references when serializing into a JSON array structure.
		/// </summary>
		Arrays = 2,
		/// <summary>
		/// Preserve references when serializing.
		/// </summary>
		All = 3,
	}

	/// <summary>
	/// Specifies reference loop handling options for the <see cref="T:JsonSerializer"/>.
	/// </summary>
	public enum ReferenceLoopHandling
	{
		/// <summary>
		/// Throw a <see cref="T:JsonSerializationException"/> when a loop is encountered.
		/// </summary>
		Error = 0,
		/// <summary>
		/// Ignore loop references and do not serialize.
		/// </summary>
		Ignore = 1,
		/// <summary>
		/// Serialize loop references.
		/// </summary>
		Serialize = 2,
	}

	/// <summary>
	/// Indicating whether a property is required.
	/// </summary>
	public enum Required
	{
		/// <summary>
		/// The property is not required. The default state.
		/// </summary>
		Default = 0,
		/// <summary>
		/// The property must be defined in JSON but can be a null value.
		/// </summary>
		AllowNull = 1,
		/// <summary>
		/// The property must be defined in JSON and cannot be a null value.
		/// </summary>
		Always = 2,
	}


	/// <summary>
	/// Specifies type name handling options for the <see cref="T:JsonSerializer"/>.
	/// </summary>
	[System.Flags]
	public enum TypeNameHandling
	{
		/// <summary>
		/// Do not include the .NET type name when serializing types.
		/// </summary>
		None = 0,
		/// <summary>
		/// Include the .NET type name when serializing into a JSON object structure.
		/// </summary>
		Objects = 1,
		/// <summary>
		/// Include the .NET type name when serializing into a JSON array structure.
		/// </summary>
		Arrays = 2,
		/// <summary>
		/// Include the .NET type name when the type of the object being serialized is not the same as its declared type.
		/// Note that this doesn't include the root serialized object by default.
		/// </summary>
		Auto = 4,
		/// <summary>
		/// Always include the .NET type name when serializing.
		/// </summary>
		All = 3,
	}
}

namespace Newtonsoft.Json.Converters
{
	/// <summary>
	/// Wrapper contract for an XML declaration node. Because it extends IXmlNode, code can walk it
	/// like any other node.
	/// </summary>
	internal interface IXmlDeclaration : IXmlNode
	{
		/// <summary>
		/// Read-only, unlike Encoding and Standalone below, so the version can only be fixed when
		/// the declaration is created.
		/// </summary>
		string Version { get; }
		/// <summary>
		/// Settable after creation. It holds the encoding text as written in the declaration.
		/// </summary>
		string Encoding { get; set; }
		/// <summary>
		/// Settable after creation. It holds the standalone text as written in the declaration.
		/// </summary>
		string Standalone { get; set; }
	}

	/// <summary>
	/// Wrapper contract for an element node, adding the attribute and namespace operations that
	/// plain nodes lack.
	/// </summary>
	internal interface IXmlElement : IXmlNode
	{
		/// <summary>
		/// The attribute arrives as the general IXmlNode wrapper, so callers need no separate
		/// attribute type.
		/// </summary>
		void SetAttributeNode(IXmlNode attribute);
		/// <summary>
		/// Returns the prefix bound to namespaceURI in this element's scope, following XML DOM
		/// semantics.
		/// </summary>
		string GetPrefixOfNamespace(string namespaceURI);
	}

	/// <summary>
	/// Specifies how JSON dates are written using a <see cref="T:IsoDateTimeConverter"/>.
	/// </summary>
	public enum JsonDateTimeSerializationMode
	{
		/// <summary>
		/// The date time will be converted to the local time zone before it is written into the Json as a string.
		/// </summary>
		Local = 0,
		/// <summary>
		/// The date time will be converted to a UTC time before it is written into the Json as a string.
		/// </summary>
		Utc = 1,
		/// <summary>
		/// The date time will not be converted when it is written into the Json as a string.
		/// </summary>
		Unspecified = 2,
		/// <summary>
		/// The date time will not be changed when it is written into the Json as a string.
		/// </summary>
		RoundtripKind = 3,
	}
}

namespace Newtonsoft.Json.Linq
{
	/// <summary>
	/// Represents a collection of <see cref="T:JToken"/> objects.
	/// </summary>
	/// <typeparam name="T">The type of token</typeparam>
	public interface IJEnumerable<T> : System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<T> where T : Linq.JToken
	{
		/// <summary>
		/// Returns an <see cref="T:JEnumerable`1"/> of <see cref="T:JToken"/> that contains the Json key-value pairs.
		/// </summary>
		/// <param name="key">The name of the collection item to retrieve.</param>
		/// <returns>
		/// An <see cref="T:JEnumerable`1"/> of <see cref="T:JToken"/> that contains the Json key-value pairs.
		/// </returns>
		IJEnumerable<JToken> this[object key] { get; }
	}
}

namespace Newtonsoft.Json.ObservableSupport
{
	/// <summary>
	/// This delegate and the types below reuse names of well-known .NET types but live in this
	/// namespace. They are distinct types and not interchangeable with the framework ones. A file
	/// importing both namespaces must qualify the names.
	/// </summary>
	public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);

	/// <summary>
	/// Contract for collections that announce changes through CollectionChanged.
	/// </summary>
	public interface INotifyCollectionChanged
	{
		/// <summary>
		/// Handlers receive the sender and a NotifyCollectionChangedEventArgs describing the
		/// change.
		/// </summary>
		event NotifyCollectionChangedEventHandler CollectionChanged;
	}

	/// <summary>
	/// Contract for objects that announce a property change before it is applied.
	/// </summary>
	public interface INotifyPropertyChanging
	{
		/// <summary>
		/// By the INotifyPropertyChanging convention, this is raised before the new value is
		/// stored.
		/// </summary>
		event PropertyChangingEventHandler PropertyChanging;
	}

	/// <summary>
	/// The numbering matches the framework enum of the same name, Add = 0 through Reset = 4. An
	/// integer cast between the two keeps its meaning only while these values stay unchanged.
	/// </summary>
	public enum NotifyCollectionChangedAction
	{
		/// <summary>
		/// One or more items were added.
		/// </summary>
		Add = 0,
		/// <summary>
		/// One or more items were removed.
		/// </summary>
		Remove = 1,
		/// <summary>
		/// Items were replaced in place.
		/// </summary>
		Replace = 2,
		/// <summary>
		/// Items moved within the collection without being added or removed.
		/// </summary>
		Move = 3,
		/// <summary>
		/// The collection changed too much to describe item by item, so listeners should re-read
		/// all of it.
		/// </summary>
		Reset = 4,
	}

	/// <summary>
	/// Signature for CollectionChanged handlers, following the sender-plus-arguments event pattern.
	/// </summary>
	public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);

	/// <summary>
	/// Signature for PropertyChanging handlers, following the same sender-plus-arguments pattern.
	/// </summary>
	public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}

namespace Newtonsoft.Json.Schema
{
	/// <summary>
	/// Specifies undefined schema Id handling options for the <see cref="T:JsonSchemaBuilder" />.
	/// </summary>
	public enum UndefinedSchemaIdHandling
	{
		/// <summary>
		/// Do not infer a schema Id.
		/// </summary>
		None = 0,
		/// <summary>
		/// Use the .NET type name as the schema Id.
		/// </summary>
		UseTypeName = 1,
		/// <summary>
		/// Use the assembly qualified .NET type name as the schema Id.
		/// </summary>
		UseAssemblyQualifiedName = 2,
	}
}
