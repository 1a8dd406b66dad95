/*
 * Declares the three evaluations the framework's expression evaluator offers. A boolean expression
 * and an equality each give true or false, while an arithmetical expression gives its result back
 * as text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Fenvato.PnrBuilderLibrary;
using Fenvato.Smartpoint;
using Fenvato.Smartpoint.Helpers;
using Fenvato.GallaDor.Framework.Arithmetic;
using Resources = Fenvato.GallaDor.Utils.Properties.Resources;
using Settings = Fenvato.GallaDor.Framework.Properties.Settings;
using Fenvato.GallaDor.Framework;

namespace Fenvato.GallaDor.Framework.Interfaces
{

    /// <summary>
    /// What <c>Fenvato.GallaDor.Framework.ExpressionEvaluatorService</c> offers its users (the services are resolved from the GallaDor container).
    /// </summary>
    public interface IExpressionEvaluatorService
    {
        bool EvaluateBooleanExpression(string expression);

        /// <summary>
        /// The result is a string rather than a number, so a caller that needs the value must parse
        /// it.
        /// </summary>
        string EvaluateArithmeticalExpression(string expression);

        bool EvaluateEquality(string expression);
    }
}
