/*
 * Shows a label whose content is checked against a list of regular-expression rules each time the
 * content changes. Every rule's outcome goes to one of two bound commands: passing rules to
 * RemoveErrorCommand and failing ones to AddErrorCommand, so an outside error list can track them.
 * A failure either applies ErrorStyle or, when RemoveContentOnInvalid is set, blanks the bound
 * source property. A pass where every rule is valid applies ValidStyle. Assigning either command
 * reruns the rules and reports the results without touching style or content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Fenvato.Smartpoint.CommonLibrary.Validations;

namespace Fenvato.Smartpoint.Plugins.Smartpanel.Validation
{
    public class StyleValidatorLabel : Label
    {
        public StyleValidatorLabel()
        {
            // Starts empty so the loops never meet null; with no rules, nothing is reported and
            // only ValidStyle, when set, is applied.
            Validations = new System.Collections.ObjectModel.Collection<RegExpValidationRule>();
        }

        /// <summary>
        /// Registered with PropertyChangedCallback, as is RemoveErrorCommandProperty, so the
        /// current content is reported again once a command is assigned.
        /// </summary>
        public static readonly DependencyProperty AddErrorCommandProperty =
            DependencyProperty.Register("AddErrorCommand",
                                        typeof(ICommand),
                                        typeof(StyleValidatorLabel),
                                        new PropertyMetadata(null, PropertyChangedCallback));

        public ICommand AddErrorCommand
        {
            get { return (ICommand)GetValue(AddErrorCommandProperty); }
            set { SetValue(AddErrorCommandProperty, value); }
        }

        public static readonly DependencyProperty RemoveErrorCommandProperty =
            DependencyProperty.Register("RemoveErrorCommand",
                                        typeof(ICommand),
                                        typeof(StyleValidatorLabel),
                                        new PropertyMetadata(null, PropertyChangedCallback));

        public ICommand RemoveErrorCommand
        {
            get { return (ICommand)GetValue(RemoveErrorCommandProperty); }
            set { SetValue(RemoveErrorCommandProperty, value); }
        }

        /// <summary>
        /// When true, a failing rule empties the bound source property instead of applying
        /// ErrorStyle.
        /// </summary>
        public bool RemoveContentOnInvalid { get; set; }

        public System.Collections.ObjectModel.Collection<RegExpValidationRule> Validations { get; internal set; }

        public Style ErrorStyle { get; set; }

        public Style ValidStyle { get; set; }

        /// <summary>
        /// Runs every rule in order and does not stop at the first failure. Example: if rule A
        /// passes and rule B fails, RemoveErrorCommand gets A's message and AddErrorCommand gets
        /// B's. ErrorStyle is then applied and ValidStyle is not.
        /// </summary>
        protected override void OnContentChanged(object oldContent, object newContent)
        {
            bool allValid = true;
            foreach (RegExpValidationRule validationrule in this.Validations)
            {
                if (validationrule.Validate(this.Content, System.Globalization.CultureInfo.CurrentCulture).IsValid)
                {
                    if (this.RemoveErrorCommand != null)
                    {
                        this.RemoveErrorCommand.Execute(validationrule.ErrorMessage);
                    }
                }
                else
                {
                    allValid = false;
                    if (this.AddErrorCommand != null)
                    {
                        this.AddErrorCommand.Execute(validationrule.ErrorMessage);
                    }

                    if (this.RemoveContentOnInvalid)
                    {
                        // Finds the source property through the binding's data item and path. Only
                        // a public instance property named exactly by the path is found, so for a
                        // path such as A.B prop is null and nothing is written.
                        var exp = this.GetBindingExpression(ContentProperty);
                        var prop = exp.DataItem.GetType().GetProperty(((System.Windows.Data.Binding)(exp.ParentBinding)).Path.Path, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);

                        if (prop != null && prop.CanWrite)
                        {
                            prop.SetValue(exp.DataItem, string.Empty, null);
                        }
                    }
                    else
                    {
                        // Applied once per failing rule; a null ErrorStyle resets the label to its
                        // default style.
                        this.Style = this.ErrorStyle;
                    }
                }
            }

            // With ValidStyle null, a valid pass keeps whatever style was set before, including an
            // earlier ErrorStyle.
            if (allValid && this.ValidStyle != null)
            {
                this.Style = this.ValidStyle;
            }
        }

        /// <summary>
        /// Reports through result.ErrorContent rather than the rule's ErrorMessage, and changes
        /// neither style nor content. It returns early while AddErrorCommand is null, so setting
        /// RemoveErrorCommand first reports nothing until AddErrorCommand is assigned.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            var validator = dependencyObject as StyleValidatorLabel;

            if (validator == null || validator.AddErrorCommand == null)
            {
                return;
            }

            foreach (var rule in validator.Validations)
            {
                var result = rule.Validate(validator.Content, System.Globalization.CultureInfo.CurrentCulture);

                if (result.IsValid)
                {
                    if (validator.RemoveErrorCommand != null)
                    {
                        validator.RemoveErrorCommand.Execute(result.ErrorContent);
                    }
                }
                else if (validator.AddErrorCommand != null)
                {
                    validator.AddErrorCommand.Execute(result.ErrorContent);
                }
            }
        }
    }
}
