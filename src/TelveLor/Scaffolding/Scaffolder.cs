/*
 * Builds an editing form for a record type T by reflecting over its public properties that have
 * both a getter and a setter, and renders one floating-label field per property. ScaffoldProperty
 * wraps each PropertyInfo and maps its type to a category that picks the control, CSS class, input
 * type, starting value and label text. OnParametersSet builds the property list, and
 * BuildRenderTree draws a select where a Reference matches the property name, otherwise a number,
 * checkbox, date or text input. Each change flows through InputChanged to SetValue, which converts
 * the browser's string, writes it into InputValue, then raises InputValueChanged with that same
 * instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace TelveLor.Scaffolding
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using static TelveLor.Components.GenericEnum;

    public class Scaffolder<T> : ComponentBase
    {
        /// <summary>
        /// Supplies the choices for one property: the string form of Id names the property, and
        /// each Input becomes one option with Name as its label and Value as its value.
        /// </summary>
        public class Reference
        {
            public object Id { get; set; }
            public IEnumerable<Input> Values { get; set; }
        }

        public class Input
        {
            public string Name { get; set; }
            public object Value { get; set; }
        }

        /// <summary>
        /// The record being edited; SetValue writes converted values straight into this instance.
        /// </summary>
        [Parameter]
        public T InputValue { get; set; }

        [Parameter]
        public EventCallback<T> InputValueChanged { get; set; }

        /// <summary>
        /// Property names to leave off the form; null keeps them all.
        /// </summary>
        [Parameter]
        public IEnumerable<string> IgnoredProperties { get; set; }

        [Parameter]
        public IEnumerable<Reference> References { get; set; }

        /// <summary>
        /// Column class for each field wrapper; when empty, the first render sets it to col-md-2.
        /// </summary>
        [Parameter]
        public string CssClass { get; set; }

        /// <summary>
        /// Null until the first OnParametersSet, in which case BuildRenderTree emits only the empty
        /// row div.
        /// </summary>
        private IEnumerable<ScaffoldProperty<T>> properties;

        /// <summary>
        /// The list is rebuilt on every parameter update, so a changed IgnoredProperties takes
        /// effect on the next render, and T is reflected over each time.
        /// </summary>
        protected override void OnParametersSet()
        {
            if (IgnoredProperties is null)
            {
                properties = GetProperties();
            }
            else
            {
                properties = GetProperties(IgnoredProperties);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed per code position for Blazor's diffing, so repeating them
            // on each pass of the loop is expected.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "row g-1");
            if (properties != null)
            {
                foreach (var property in properties)
                {
                    // A reference matches when its Id's ToString equals the property name, so an
                    // Id of "ClassId" pairs with property ClassId; the first match wins, and null
                    // entries or null Ids never match.
                    var reference = References?.Where(y => property.Name == y?.Id?.ToString()).FirstOrDefault();

                    // The default is written back into the parameter, so later fields and later
                    // renders reuse col-md-2 unless the parent supplies a class again.
                    if (string.IsNullOrEmpty(CssClass))
                    {
                        CssClass = "col-md-2";
                    }

                    builder.OpenElement(2, "div");
                    builder.AddAttribute(3, "class", CssClass);
                    builder.OpenElement(4, "div");
                    builder.AddAttribute(5, "class", "form-floating");

                    // A matching reference outranks the type checks, so even a numeric or bool
                    // property becomes a select.
                    if (reference != null)
                    {
                        // The first option has an empty value, so choosing it sends an empty
                        // string, which SetValue ignores unless the property is a string.
                        builder.OpenElement(6, "select");
                        // Each lambda captures its own property, because foreach gives a fresh
                        // variable per pass, so every handler updates the field it was drawn for.
                        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => InputChanged(e, property.Name)));
                        builder.AddAttribute(8, "class", "form-select");
                        builder.OpenElement(9, "option");
                        builder.AddAttribute(10, "value");
                        builder.AddContent(11, "Select ");
                        // For property ClassId the Description is "Class Id", so the placeholder
                        // reads "Select class id".
                        builder.AddContent(12, property.Description.ToLower());
                        builder.CloseElement();
                        if (reference.Values != null)
                        {
                            foreach (var input in reference.Values)
                            {
                                builder.OpenElement(13, "option");
                                // The browser sends the chosen value back as a string, which
                                // SetValue converts to the property's type.
                                builder.AddAttribute(14, "value", input.Value);
                                builder.AddContent(15, input.Name);
                                builder.CloseElement();
                            }
                        }
                        builder.CloseElement();
                    }
                    else if (property.IsNumeric)
                    {
                        // Float covers double and decimal, so step 0.01 lets the browser accept
                        // two decimal places, while the integer branch uses step 1.
                        if (property.GeneralType == ScaffoldProperty<T>.GenericType.Float)
                        {
                            builder.OpenElement(16, "input");
                            builder.AddAttribute(17, "id", property.Name);
                            builder.AddAttribute(18, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => InputChanged(e, property.Name)));
                            builder.AddAttribute(19, "type", property.InputType);
                            builder.AddAttribute(20, "class", property.CssClass);
                            // The value shown is InitialValue (0 for numbers), not the property's
                            // value on InputValue.
                            builder.AddAttribute(21, "value", property.InitialValue);
                            builder.AddAttribute(22, "step", "0.01");
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(23, "input");
                            builder.AddAttribute(24, "id", property.Name);
                            builder.AddAttribute(25, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => InputChanged(e, property.Name)));
                            builder.AddAttribute(26, "type", property.InputType);
                            builder.AddAttribute(27, "class", property.CssClass);
                            builder.AddAttribute(28, "value", property.InitialValue);
                            builder.AddAttribute(29, "step", "1");
                            builder.CloseElement();
                        }
                    }
                    else if (property.GeneralType == ScaffoldProperty<T>.GenericType.Boolean)
                    {
                        builder.OpenElement(30, "div");
                        builder.AddAttribute(31, "class", "checkbox");
                        builder.OpenElement(32, "input");
                        builder.AddAttribute(33, "type", "checkbox");
                        // A checkbox change carries a bool, which InputChanged turns into "True"
                        // or "False" for the boolean converter in SetValue.
                        builder.AddAttribute(34, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => InputChanged(e, property.Name)));
                        builder.AddAttribute(35, "id", property.Name);
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    else
                    {
                        // Dates and every type counted as Text land here, including int?, float
                        // and enums, since GeneralType matches only the exact types it lists.
                        builder.OpenElement(36, "input");
                        builder.AddAttribute(37, "id", property.Name);
                        builder.AddAttribute(38, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => InputChanged(e, property.Name)));
                        builder.AddAttribute(39, "type", property.InputType);
                        builder.AddAttribute(40, "class", property.CssClass);
                        builder.AddAttribute(41, "value", property.InitialValue);
                        builder.CloseElement();
                    }

                    // Bootstrap's form-floating layout needs the label after its control, which is
                    // why it is emitted last.
                    builder.OpenElement(42, "label");
                    builder.AddContent(43, property.Description);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        /// <summary>
        /// SetValue runs before the callback so the parent receives an already updated record; a
        /// missing event or value becomes null, which SetValue ignores.
        /// </summary>
        private async void InputChanged(ChangeEventArgs e, string inputId)
        {
            SetValue(inputId, e?.Value?.ToString());
            await InputValueChanged.InvokeAsync(InputValue);
        }

        static IEnumerable<ScaffoldProperty<T>> GetProperties()
        {
            List<ScaffoldProperty<T>> properties = new List<ScaffoldProperty<T>>();

            // Type.GetProperties returns public properties in no guaranteed order, and the form
            // renders fields in that order.
            PropertyInfo[] propertyInfo = typeof(T).GetProperties();

            foreach (PropertyInfo property in propertyInfo)
            {
                var prop = propertyInfo.Where(y => y.Name == property.Name).First();
                var propType = prop.PropertyType;

                bool isEnumerable = typeof(ICollection<>).IsAssignableFrom(prop.PropertyType) && !propType.IsClass && !propType.IsInterface;
                // Only properties with both accessors are kept, because the form reads their
                // metadata and SetValue writes back through the setter.
                if (!isEnumerable && property.CanWrite && property.CanRead)
                {
                    var item = new ScaffoldProperty<T> { Info = prop };
                    properties.Add(item);
                }
            }

            return properties;
        }

        static IEnumerable<ScaffoldProperty<T>> GetProperties(IEnumerable<string> ignoreProperties)
        {
            var source = GetProperties();

            // A name is dropped when ignoreProperties.Contains finds it, so an entry must equal a
            // property name such as "Id"; the Where is lazy and runs again each time properties is
            // enumerated.
            return source.Where(x => !ignoreProperties.Contains(x.Info.Name));
        }

        /// <summary>
        /// Converts the browser string to the property's type and sets it; an unknown name, a null
        /// record, a null value, an empty value for a property that is not a string or a failed
        /// conversion leaves the record unchanged.
        /// </summary>
        void SetValue(string propertyId, object propertyValue)
        {
            // Every exception inside is swallowed, so a lookup or conversion failure leaves the
            // record as it was instead of reaching the event handler.
            try
            {
                if (propertyId is null)
                {
                    // GetProperty throws on a null name; an empty name matches no property, so the
                    // lookup yields null and nothing is set.
                    propertyId = string.Empty;
                }
                if (InputValue != null && propertyValue != null)
                {
                    var _thisType = InputValue.GetType();
                    if (_thisType != null)
                    {
                        var _thisPropType = _thisType.GetProperty(propertyId)?.PropertyType;
                        // Clearing an int field sends "", which is skipped, so the int keeps its
                        // last value; a string property accepts "" and becomes empty.
                        if (_thisPropType != null && (_thisPropType == typeof(string) || !Equals(propertyValue, string.Empty)))
                        {
                            // First find a type converter you can use
                            var converter = System.ComponentModel.TypeDescriptor.GetConverter(_thisPropType);
                            // ConvertFrom throws on text it cannot parse, such as "abc" for an
                            // int, and the empty catch swallows it; "12" for an int converts to 12
                            // and is set.
                            if (converter != null)
                            {
                                // Convert the object
                                var convertedValue = converter.ConvertFrom(propertyValue);
                                // Set the value *only* if the conversion worked out
                                var prop = _thisType.GetProperty(propertyId);
                                prop?.SetValue(InputValue, convertedValue, null);
                            }
                        }
                    }
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// Wraps one PropertyInfo and derives from its CLR type what the form needs: a coarse category,
    /// CSS class, HTML input type, starting value and a spaced label.
    /// </summary>
    public class ScaffoldProperty<T>
    {
        public enum GenericType
        {
            Boolean = 0,
            Date = 1,
            Float = 2,
            Integer = 3,
            Text = 4
        }

        public PropertyInfo Info { get; set; }
        public Type Type { get { return Info.PropertyType; } } // Property Type
        public string Name { get { return Info.Name; } } // Property Name
        public string Description { get { return GetDescription(Name); } }
        /// <summary>
        /// The checks run date, then numeric, then bool; any other type, including float, byte,
        /// nullable numbers and enums, falls back to Text.
        /// </summary>
        public GenericType GeneralType
        {
            get
            {
                var IsTime = Type == typeof(DateTime) || Type == typeof(DateOnly);
                var IsNumeric = Type == typeof(int) || Type == typeof(long) || Type == typeof(short) || Type == typeof(double) || Type == typeof(decimal);
                var IsBool = Type == typeof(bool);

                return IsTime
                    ? GenericType.Date
                    : IsNumeric
                        ? (Type == typeof(double) || Type == typeof(decimal) ? GenericType.Float : GenericType.Integer)
                        : IsBool
                            ? GenericType.Boolean
                            : GenericType.Text;
            }
        }
        /// <summary>
        /// True for any name containing "Id" with that exact casing, so both ClassId and Identity
        /// match.
        /// </summary>
        public bool IsId { get { return Name.Contains("Id"); } }
        public bool IsNumeric { get { return GeneralType == GenericType.Float || GeneralType == GenericType.Integer; } }
        /// <summary>
        /// Decimal numbers are right-aligned and whole numbers centred.
        /// </summary>
        public string CssClass
        {
            get
            {
                return GeneralType switch
                {
                    GenericType.Float => "form-control text-end",
                    GenericType.Integer => "form-control text-center",
                    _ => "form-control"
                };
            }
        }
        public string InputType
        {
            get
            {
                return GeneralType switch
                {
                    GenericType.Float => "number",
                    GenericType.Integer => "number",
                    GenericType.Boolean => "checkbox",
                    GenericType.Date => "date",
                    _ => "text"
                };
            }
        }
        /// <summary>
        /// Dates start at today's local date in yyyy-MM-dd, the format an HTML date input expects;
        /// numbers start at 0 and bools at false.
        /// </summary>
        public object InitialValue
        {
            get
            {
                return GeneralType switch
                {
                    GenericType.Float => 0,
                    GenericType.Integer => 0,
                    GenericType.Boolean => false,
                    GenericType.Date => DateTime.Today.ToString("yyyy-MM-dd"),
                    _ => string.Empty
                };
            }
        }

        static string[] SplitCamelCase(string source)
        {
            if(source is null)
            {
                source = string.Empty;
            }
            // Splits before each capital except at the start, so "DateOfBirth" gives Date, Of,
            // Birth and "PDFFile" gives P, D, F, File; a null name becomes one empty piece.
            return CapitalLetterRegex().Split(source);
        }

        /// <summary>
        /// Joins the pieces with single spaces and trims the trailing one, so "DateOfBirth" becomes
        /// "Date Of Birth" and an empty name gives an empty label.
        /// </summary>
        static string GetDescription(string text)
        {
            var items = SplitCamelCase(text);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (var item in items)
            {
                sb.Append($"{item} ");
            }

            return sb.ToString().Trim();
        }

        static System.Text.RegularExpressions.Regex CapitalLetterRegex()
        {
            // The lookbehind rejects position zero and the lookahead matches just before a capital
            // A to Z, so the split removes no characters.
            return new(
                "(?<!^)(?=[A-Z])",
                System.Text.RegularExpressions.RegexOptions.Compiled);
        }
    }
}
