/*
 * Stand-in for the client SDK: card attributes, their configurations and the parser of those
 * configurations, with only the members that the library uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welletec.Pilot.SDK
{
    public enum AttributeType
    {
        Reference,
        Long,
        Real,
        DateTime,
        Decimal,
        Numerator,
        State,
        OrgUnit,
        ElementBook
    }

    public interface IAttribute
    {
        string Name { get; }
        AttributeType Type { get; }
        string Configuration2();
    }

    public enum RefBookKind
    {
        References,
        Enums,
        OrgUnits,
        Type
    }

    public enum RefBookEditorType
    {
        Dialog,
        ComboBox
    }

    public interface IReferenceBookConfiguration
    {
        RefBookKind Kind { get; }
        RefBookEditorType EditorType { get; }
        Guid Source { get; }
        string StringFormat { get; }
        IEnumerable<string> ElementsTypes { get; }
        IEnumerable<string> Values { get; }
        bool IsEditable { get; }
        bool AllowMultiSelect { get; }
    }

    public interface IElementBookDescription
    {
        bool AllowMultiSelect { get; }
        string StringFormat { get; }
        IEnumerable<string> ElementsTypes { get; }
    }

    public interface IElementBookConfiguration
    {
        IElementBookDescription Description { get; }
    }

    public interface IAttributeFormatParser
    {
        string GetAttributeFormat(string configuration);
        string GetAttributeFormatCulture(string configuration);
        bool TryParseReferenceBookConfiguration(string configuration, out IReferenceBookConfiguration referenceBookConfiguration);
        bool TryParseElementBookConfiguration(string configuration, out IElementBookConfiguration elementBookConfiguration);
        string AttributesFormat(string format, IDictionary<string, object> attributes);
    }

    /// <summary>
    /// An attribute value compared by value: equal values, and string arrays with equal elements,
    /// are equal. No value (null) gives a DValue too.
    /// </summary>
    public sealed class DValue
    {
        private readonly object _value;

        private DValue(object value)
        {
            _value = value;
        }

        public static DValue GetDValue(object value) => new DValue(value);

        public DateTime? DateValue => _value as DateTime?;

        public override bool Equals(object obj)
        {
            if (obj is not DValue other)
                return false;
            if (_value is string[] strings && other._value is string[] otherStrings)
                return strings.SequenceEqual(otherStrings);
            return Equals(_value, other._value);
        }

        public override int GetHashCode() => _value is string[] strings ? strings.Length : _value?.GetHashCode() ?? 0;
    }
}
