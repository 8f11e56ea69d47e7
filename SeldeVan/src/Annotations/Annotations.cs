using System;
// ReSharper disable NotAccessedVariable
// ReSharper disable UnusedAutoPropertyAccessor.Global
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable ArrangeAccessorOwnerBody

// ReSharper disable CheckNamespace
namespace SeldeVan.Annotations
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Indicates that the value of the marked element can be <c>null</c>.
    /// <example><code>
    /// [CanBeNull] public object Test() { return null; }
    /// public void UseTest() {
    ///   var p = Test();
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
    /// }
    /// </code></example>
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
      AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter |
      AttributeTargets.Delegate | AttributeTargets.GenericParameter)]
    public sealed class CanBeNullAttribute : Attribute
    {
        public CanBeNullAttribute() { }
    }

    /// <summary>
    /// Indicates that the value of the marked element can never be <c>null</c>.
    /// <example><code>
    /// [NotNull] public object Foo() {
    ///   return null; // Warning: Possible 'null' assignment
    /// }
    /// </code></example>
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field |
      AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter |
      AttributeTargets.Delegate | AttributeTargets.GenericParameter)]
    public sealed class NotNullAttribute : Attribute
    {
        /// <summary>
        /// Marks a value that is never null. The IDE warns wherever null may be assigned to it.
        /// </summary>
        public NotNullAttribute() { }
    }

    /// <summary>
    /// Can be appplied to symbols of types derived from IEnumerable as well as to symbols of Task
    /// and Lazy classes to indicate that the value of a collection item, of the Task.Result property
    /// or of the Lazy.Value property can never be null.
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter |
      AttributeTargets.Delegate)]
    public sealed class ItemNotNullAttribute : Attribute
    {
        /// <summary>
        /// Marks the items of a collection, or the result of a Task or Lazy, as never null.
        /// </summary>
        public ItemNotNullAttribute() { }
    }

    /// <summary>
    /// Can be appplied to symbols of types derived from IEnumerable as well as to symbols of Task
    /// and Lazy classes to indicate that the value of a collection item, of the Task.Result property
    /// or of the Lazy.Value property can be null.
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter |
      AttributeTargets.Delegate)]
    public sealed class ItemCanBeNullAttribute : Attribute
    {
        /// <summary>
        /// Marks the items of a collection, or the result of a Task or Lazy, as possibly null.
        /// </summary>
        public ItemCanBeNullAttribute() { }
    }

    /// <summary>
    /// Indicates that the marked method builds string by format pattern and (optional) arguments.
    /// Parameter, which contains format string, should be given in constructor. The format string
    /// should be in <see cref="string.Format(IFormatProvider,string,object[])"/>-like form.
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Delegate)]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// formatParameterName must name the parameter of the marked method that holds the format
        /// string, so the IDE can check the arguments against it.
        /// </summary>
        public StringFormatMethodAttribute([NotNull] string formatParameterName)
        {
            FormatParameterName = formatParameterName;
        }

        /// <summary>
        /// The name of the format-string parameter of the marked method.
        /// </summary>
        [NotNull] public string FormatParameterName { get; }
    }

    /// <summary>
    /// For a parameter that is expected to be one of the limited set of values.
    /// Specify fields of which type should be used as values for this parameter.
    /// </summary>
    [AttributeUsage(
      AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
      AllowMultiple = true)]
    public sealed class ValueProviderAttribute : Attribute
    {
        /// <summary>
        /// name selects the type whose fields give the allowed values. The attribute may be applied
        /// more than once.
        /// </summary>
        public ValueProviderAttribute([NotNull] string name)
        {
            Name = name;
        }

        [NotNull] public string Name { get; }
    }

    /// <summary>
    /// Indicates that the function argument should be a string literal and match one
    /// of the parameters of the caller function. For example, ReSharper annotates
    /// the parameter of <see cref="ArgumentNullException"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        /// <summary>
        /// Marks a parameter whose argument should be a literal naming a parameter of the calling
        /// method.
        /// </summary>
        public InvokerParameterNameAttribute() { }
    }

    /// <summary>
    /// Indicates that the method is contained in a type that implements
    /// <c>System.ComponentModel.INotifyPropertyChanged</c> interface and this method
    /// is used to notify that some property value changed.
    /// <para>
    /// The method should be non-static and conform to one of the supported signatures:
    /// </para>
    /// <list>
    /// <item><c>NotifyChanged(string)</c></item>
    /// <item><c>NotifyChanged(params string[])</c></item>
    /// <item><c>NotifyChanged{T}(Expression{Func{T}})</c></item>
    /// <item><c>NotifyChanged{T,U}(Expression{Func{T,U}})</c></item>
    /// <item><c>SetProperty{T}(ref T, T, string)</c></item>
    /// </list>
    /// <para>
    /// Using this attribute would encourage the ReSharper to utilize available IDE features like
    /// find method usages, move method refactoring and others.
    /// </para>
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        /// <summary>
        /// Use this form when the changed property's name is not passed through a parameter.
        /// ParameterName then stays null.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute() { }

        /// <summary>
        /// parameterName names the parameter of the marked method that carries the changed
        /// property's name.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute([NotNull] string parameterName)
        {
            ParameterName = parameterName;
        }

        [CanBeNull] public string ParameterName { get; }
    }

    /// <summary>
    /// Describes dependency between method input and output.
    /// </summary>
    /// <syntax>
    /// <p>Function Definition Table syntax:</p>
    /// <list>
    /// <item>FDT      ::= FDTRow [;FDTRow]*</item>
    /// <item>FDTRow   ::= Input =>(true|false|void); ExitState</item>
    /// <item>Input    ::= ParameterName: Value [, Input]*</item>
    /// <item>Value    ::= true|false|null|notnull|canbenull</item>
    /// </list>
    /// <para>
    /// If method has single input parameter, it's name could be omitted.<br/>
    /// Using <c>halt</c> (or void/nothing, which is the same)
    /// for method output means that the method doesn't return normally.
    /// <br/>
    /// <c>canbenull</c> annotation is only applicable for output parameters.<br/>
    /// You can use multiple <c>[ContractAnnotation]</c> for each FDT row,
    /// or use single attribute with rows separated by semicolon.<br/>
    /// </para>
    /// </syntax>
    /// <examples><list>
    /// <item><code>[ContractAnnotation("=> halt")] public void TerminationMethod()</code></item>
    /// <item><code>[ContractAnnotation("halt <= condition: false")] public void Assert(bool condition, string text) // regular assertion method</code></item>
    /// <item><code>[ContractAnnotation("s:null => true")] public bool IsNullOrEmpty(string s) // string.IsNullOrEmpty()</code></item>
    /// <item><code>[ContractAnnotation("null => null; notnull => notnull")] public object Transform(object data) // method which returns null if it's argument is null, and not null if argument is not null</code></item>
    /// <item><code>[ContractAnnotation("s:null=>false; =>true,result:notnull; =>false, result:null")] public bool TryParse(string s, out Person result)</code></item>
    /// </list></examples>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContractAnnotationAttribute : Attribute
    {
        /// <summary>
        /// Same as the two-argument form with forceFullStates set to false.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract)
          : this(contract, false) { }

        /// <summary>
        /// contract uses the table syntax described above, with rows separated by semicolons.
        /// </summary>
        public ContractAnnotationAttribute([NotNull] string contract, bool forceFullStates)
        {
            Contract = contract;
            ForceFullStates = forceFullStates;
        }

        [NotNull] public string Contract { get; }

        /// <summary>
        /// When true, the IDE treats the listed rows as the complete set of states for the method.
        /// </summary>
        public bool ForceFullStates { get; }
    }

    /// <summary>
    /// Indicates whether the marked element should be localized.
    /// </summary>
    /// <example><code>
    /// [LocalizationRequiredAttribute(true)]
    /// class Foo {
    ///   string str = "my string"; // Warning: Localizable string
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// With no argument, the marked element is taken to need localization.
        /// </summary>
        public LocalizationRequiredAttribute() : this(true) { }

        public LocalizationRequiredAttribute(bool required)
        {
            Required = required;
        }

        /// <summary>
        /// When false, strings in the marked element are not flagged as needing localization.
        /// </summary>
        public bool Required { get; }
    }
}
