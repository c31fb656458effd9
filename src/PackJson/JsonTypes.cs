using System;
using System.Reflection;
using LitJson;

namespace PackJson
{
    /// <summary>
    /// Cached reflection data for one member; IsField tells whether Info is a field or a property.
    /// </summary>
    internal struct PropertyMetadata {
        public System.Reflection.MemberInfo Info;
        public bool IsField;
        public System.Type Type;
    }

    /// <summary>
    /// 定义数据类型的枚举
    /// </summary>
    public enum JsonType {
        None,

        Object,
        Array,
        String,
        Int,
        Long,
        Float,
        Boolean
    }

    /// <summary>
    /// Definition of Func() delegates to use in the Importer and Exporters functions.
    /// These needs to be specified generically when registering a new Importer or Exporter.
    /// </summary>
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    /// <summary>
    /// Typed exporter that writes one value of type T to the writer when registered for that type.
    /// </summary>
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    internal delegate object ImporterFunc(object input);
    /// <summary>
    /// Typed importer that converts a parsed JSON value of type TJson into TValue.
    /// </summary>
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);

    /// <summary>
    /// Creates an empty wrapper that the reader fills while building a generic JSON tree.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory();
}
