/*
 * Base for bindable objects: a property setter passes its backing field to Set, which stores the
 * value and raises PropertyChanged only when the value actually differs.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ObsaLia.Counter.Infrastructure;

public abstract class ObservableObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string? name = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

    /// <summary>
    /// The name comes from CallerMemberName, so inside a property setter it is that property's
    /// name; the return value tells the caller whether anything changed.
    /// </summary>
    protected bool Set<T>(ref T field, T value, [CallerMemberName] string? name = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        field = value;
        OnPropertyChanged(name);
        return true;
    }
}
