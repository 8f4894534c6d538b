/*
 * Adapts delegates to WPF's ICommand; the parameterless constructor wraps its delegates into the
 * parameter-taking form, discarding the command parameter.
 */
using System.Windows.Input;

namespace ObsaLia.Counter.Infrastructure;

public class RelayCommand : ICommand
{
    private readonly Action<object?> _run;
    private readonly Func<object?, bool>? _canRun;

    public RelayCommand(Action<object?> run, Func<object?, bool>? canRun = null)
    {
        _run = run;
        _canRun = canRun;
    }

    public RelayCommand(Action run, Func<bool>? canRun = null)
        : this(_ => run(), canRun == null ? null : _ => canRun()) { }

    public event EventHandler? CanExecuteChanged
    {
        // WPF re-queries CanExecute whenever CommandManager suggests it, rather than when this
        // command decides to raise the event.
        add => CommandManager.RequerySuggested += value;
        remove => CommandManager.RequerySuggested -= value;
    }

    /// <summary>
    /// With no canRun delegate, the command is always enabled.
    /// </summary>
    public bool CanExecute(object? parameter) => _canRun?.Invoke(parameter) ?? true;

    public void Execute(object? parameter) => _run(parameter);
}
