/*
 * Stand-in for the client program's attribute format parser: it reads an attribute's JSON
 * configuration with System.Text.Json. An empty or broken configuration parses to false and gives
 * no configuration.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace Welletec.Pilot.SDK.Stubs
{
    public class AttributeFormatParser : IAttributeFormatParser
    {
        private static readonly JsonSerializerOptions JsonOptions = new() { Converters = { new JsonStringEnumConverter() } };

        public string GetAttributeFormat(string configuration) => Parse(configuration, out _).Format;

        public string GetAttributeFormatCulture(string configuration) => Parse(configuration, out _).Culture;

        public bool TryParseReferenceBookConfiguration(string configuration, out IReferenceBookConfiguration referenceBookConfiguration)
        {
            var result = Parse(configuration, out var parsed);
            referenceBookConfiguration = parsed ? result : null;
            return parsed;
        }

        public bool TryParseElementBookConfiguration(string configuration, out IElementBookConfiguration elementBookConfiguration)
        {
            var result = Parse(configuration, out var parsed);
            elementBookConfiguration = parsed ? result : null;
            return parsed;
        }

        public string AttributesFormat(string format, IDictionary<string, object> attributes) =>
            Regex.Replace(format, @"\{(.+?)\}", m => attributes.TryGetValue(m.Groups[1].Value, out var value) ? value?.ToString() : string.Empty);

        private static AttributeConfiguration Parse(string configuration, out bool parsed)
        {
            try
            {
                var result = JsonSerializer.Deserialize<AttributeConfiguration>(configuration, JsonOptions);
                parsed = result != null;
                return result ?? new AttributeConfiguration();
            }
            catch (Exception e) when (e is JsonException || e is ArgumentNullException)
            {
                parsed = false;
                return new AttributeConfiguration();
            }
        }
    }

    public class AttributeConfiguration : IReferenceBookConfiguration, IElementBookConfiguration
    {
        public RefBookKind Kind { get; set; }
        public RefBookEditorType EditorType { get; set; }
        public Guid Source { get; set; }
        public string StringFormat { get; set; }
        public IEnumerable<string> ElementsTypes { get; set; } = new List<string>();
        public IEnumerable<string> Values { get; set; } = new List<string>();
        public bool IsEditable { get; set; }
        public bool AllowMultiSelect { get; set; }
        public ElementBookDescription Description { get; set; }
        public string Format { get; set; }
        public string Culture { get; set; }

        IElementBookDescription IElementBookConfiguration.Description => Description;
    }

    public class ElementBookDescription : IElementBookDescription
    {
        public bool AllowMultiSelect { get; set; }
        public string StringFormat { get; set; }
        public IEnumerable<string> ElementsTypes { get; set; } = new List<string>();
    }
}
