// Stand-in for ReactiveUI.Fody's [Reactive] (not served): it marks a property; nothing weaves it.
namespace ReactiveUI.Fody.Helpers;

[AttributeUsage(AttributeTargets.Property)]
public sealed class ReactiveAttribute : Attribute
{
}
