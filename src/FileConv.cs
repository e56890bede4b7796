using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

/// <summary>
/// Converts objects to JSON text and back, and loads the data tables (Resources/Database/*.json).
/// The game's own classes are written field by field, public and private alike (the fields are
/// their state; properties are not), base class fields first; [NonSerialized], delegate and engine
/// object fields are left out. Enums are written by name and read by name or number. A field
/// missing from the text keeps the value the constructor gave it.
/// </summary>
public static class FileConv
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions
	{
		Converters = { new JsonStringEnumConverter(), new FieldConverterFactory() },
	};

	/// <summary>
	/// Reads the TextAsset at a resource path (e.g. "Database/item") into a T.
	/// </summary>
	public static T Load<T>( string _path )
	{
		TextAsset asset = Resources.Load( _path ) as TextAsset;
		return ToObject<T>( asset.text );
	}

	/// <summary>
	/// The object as JSON text.
	/// </summary>
	public static string ToString<T>( T _obj )
	{
		return JsonSerializer.Serialize( _obj, options );
	}

	/// <summary>
	/// JSON text (from ToString or a data file) back into a T.
	/// </summary>
	public static T ToObject<T>( string _text )
	{
		return JsonSerializer.Deserialize<T>( _text, options );
	}

	#region field-wise conversion
	/// <summary>
	/// Takes every class and struct that is not a .NET type of its own (primitives, strings, dates,
	/// collections are left to the serializer).
	/// </summary>
	class FieldConverterFactory : JsonConverterFactory
	{
		public override bool CanConvert( Type _type )
		{
			if( _type.IsPrimitive || _type.IsEnum || _type.IsArray || _type.IsPointer ) return false;
			if( _type.Namespace != null && _type.Namespace.StartsWith( "System" ) ) return false;
			if( typeof( IEnumerable ).IsAssignableFrom( _type ) || typeof( Delegate ).IsAssignableFrom( _type ) ) return false;
			return true;
		}

		public override JsonConverter CreateConverter( Type _type, JsonSerializerOptions _options )
		{
			return (JsonConverter)Activator.CreateInstance( typeof( FieldConverter<> ).MakeGenericType( _type ) );
		}
	}

	class FieldConverter<T> : JsonConverter<T>
	{
		readonly List<FieldInfo> fields = new List<FieldInfo>();
		readonly ConstructorInfo ctor;

		public FieldConverter()
		{
			// Base class first, so a derived class's fields follow its parent's.
			var chain = new List<Type>();
			for( Type t = typeof( T ); t != null && t != typeof( object ) && t != typeof( ValueType ); t = t.BaseType ) chain.Insert( 0, t );
			foreach( Type t in chain )
			{
				foreach( FieldInfo f in t.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					// Engine objects (GameObject, Texture, components) are scene references, not data.
					if( f.IsNotSerialized || typeof( Delegate ).IsAssignableFrom( f.FieldType ) || typeof( UnityEngine.Object ).IsAssignableFrom( f.FieldType ) ) continue;
					fields.Add( f );
				}
			}
			ctor = typeof( T ).GetConstructor( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
		}

		FieldInfo Find( string _name )
		{
			foreach( FieldInfo f in fields ) if( f.Name == _name ) return f;
			return null;
		}

		public override T Read( ref Utf8JsonReader _reader, Type _type, JsonSerializerOptions _options )
		{
			if( _reader.TokenType == JsonTokenType.Null ) return default( T );
			if( _reader.TokenType != JsonTokenType.StartObject ) throw new JsonException( "object expected for " + typeof( T ).Name );

			// A class without a parameterless constructor (the sheet lists) is made blank; every
			// field it has is in the text.
			object obj;
			if( typeof( T ).IsValueType )	obj = Activator.CreateInstance( typeof( T ) );
			else if( ctor != null )			obj = ctor.Invoke( null );
			else							obj = RuntimeHelpers.GetUninitializedObject( typeof( T ) );

			while( _reader.Read() && _reader.TokenType != JsonTokenType.EndObject )
			{
				FieldInfo f = Find( _reader.GetString() );
				_reader.Read();
				if( f == null ) { _reader.Skip(); continue; }
				f.SetValue( obj, JsonSerializer.Deserialize( ref _reader, f.FieldType, _options ) );
			}
			return (T)obj;
		}

		public override void Write( Utf8JsonWriter _writer, T _value, JsonSerializerOptions _options )
		{
			_writer.WriteStartObject();
			foreach( FieldInfo f in fields )
			{
				_writer.WritePropertyName( f.Name );
				JsonSerializer.Serialize( _writer, f.GetValue( _value ), f.FieldType, _options );
			}
			_writer.WriteEndObject();
		}
	}
	#endregion
}
