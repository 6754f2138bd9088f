using System;
using System.Collections.Generic;

/// <summary>
/// Событие игры: список действий, которые выполняются вместе
/// </summary>
public class EngineEvent {

    //действия события
    private readonly List<Action> actions = new List<Action>();

    /// <summary>
    /// Добавляет действие к событию
    /// </summary>
    public void AddAction(Action action) {
        actions.Add(action);
    }

    /// <summary>
    /// Runs the actions in the order they were added. An action added or cleared while the event
    /// runs takes effect from the next run.
    /// </summary>
    public void Execute() {
        foreach (Action action in actions.ToArray())
            action();
    }

    /// <summary>
    /// Удаляет все действия
    /// </summary>
    public void ClearActions() {
        actions.Clear();
    }

    public int GetCount() {
        return actions.Count;
    }

    /// <summary>
    /// <c>onUse += () => ...</c> adds the action, as AddAction does.
    /// </summary>
    public static EngineEvent operator +(EngineEvent engineEvent, Action action) {
        engineEvent.AddAction(action);
        return engineEvent;
    }
}
