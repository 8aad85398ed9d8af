/*
 * Picks the WPF editor template for a card attribute from its AttributeType, taking every template
 * from CardEditorTemplates.Instance. Reference attributes get a reference-book editor only when
 * editable and configured, and then the editor type and kind decide which one. Unhandled types and
 * configuration values throw.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace Welletec.Pilot.SDK.Controls3.ObjectCardView
{
    public class CardEditorTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate? SelectTemplate(object item, DependencyObject container)
        {
            // The cast throws on an item of another type; a null item passes the cast and is
            // caught by the check below.
            var vm2 = (CardControlViewModel2)item;

            if (vm2 == null)
            {
                return null;
            }

            switch (vm2.Attribute.Type)
            {
                case AttributeType.Reference:                    
                        // Read-only reference attributes, those without a configuration, and those
                        // whose configuration fails to parse all fall back to the plain string
                        // editor.
                        if (!String.IsNullOrEmpty(vm2.Attribute.Configuration2()) && !vm2.IsReadOnly)
                        {
                            if(!vm2.AttributeFormatParser.TryParseReferenceBookConfiguration(vm2.Attribute.Configuration2(), out var refBookConfiguration))
                            {
                                return CardEditorTemplates.Instance.StringEditTemplate;
                            }

                            switch (refBookConfiguration.EditorType)
                            {
                                case RefBookEditorType.Dialog:
                                    return CardEditorTemplates.Instance.ReferenceBookDialogEditTemplate;

                                case RefBookEditorType.ComboBox:
                                    // Combo-box editors differ by reference-book kind; a kind not
                                    // listed throws ArgumentOutOfRangeException.
                                    switch (refBookConfiguration.Kind)
                                    {
                                        case RefBookKind.Enums:
                                            return CardEditorTemplates.Instance.ReferenceBookComboBoxEnumEditTemplate;
                                        case RefBookKind.References:
                                            return CardEditorTemplates.Instance.ReferenceBookComboBoxEditTemplate;
                                        case RefBookKind.OrgUnits:
                                            return CardEditorTemplates.Instance.ReferenceBookComboBoxOrgUnitEditTemplate;
                                        case RefBookKind.Type:
                                            return CardEditorTemplates.Instance.ReferenceBookComboBoxTypeEditTemplate;
                                        default:
                                            throw new ArgumentOutOfRangeException();
                                    }
                                default:
                                    // Editor types other than Dialog and ComboBox throw, with the
                                    // value in the message.
                                    throw new NotSupportedException("ReferenceBookAttributeEditorType." + refBookConfiguration.EditorType);
                            }
                        }
                        return CardEditorTemplates.Instance.StringEditTemplate;
             
                case AttributeType.Long:
                    return CardEditorTemplates.Instance.LongEditTemplate;
                
                case AttributeType.Real:
                    return CardEditorTemplates.Instance.DoubleEditTemplate;
                
                case AttributeType.DateTime:
                    return CardEditorTemplates.Instance.DateEditTemplate;
                
                case AttributeType.Decimal:
                    return CardEditorTemplates.Instance.DecimalEditTemplate;

                case AttributeType.Numerator:
                    // EditMode is fixed when the view model is built, so a given card keeps one
                    // numerator editor.
                    if (vm2.EditMode)
                        return CardEditorTemplates.Instance.NumeratorStringEditTemplate;
                    else
                        return CardEditorTemplates.Instance.NumeratorEditTemplate;
               
                case AttributeType.State:
                    return CardEditorTemplates.Instance.StateEditTemplate;
                
                case AttributeType.OrgUnit:
                    return CardEditorTemplates.Instance.OrgUnitEditTemplate;

                case AttributeType.ElementBook:
                    return CardEditorTemplates.Instance.ElementBookEditTemplate;

                default:
                    // Any attribute type without a case here throws, so each AttributeType the
                    // card can show needs its own case.
                    throw new NotSupportedException();
            }
        }
    }
}
