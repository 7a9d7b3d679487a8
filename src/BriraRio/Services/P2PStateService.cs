/*
 * Holds the process-wide running flag and core mode in static state, and raises an event only when
 * a value actually changes. SetRunning updates the mode before the flag, so ModeChanged fires
 * before StateChanged. Stopping always forces the mode back to None.
 */
using System;

namespace BriraRio.Services;

public static class P2PStateService
{
    private static bool _isRunning = false;
    private static CoreMode _currentMode = CoreMode.None;
    
    public static event EventHandler<bool>? StateChanged;
    public static event EventHandler<CoreMode>? ModeChanged;
    
    public static bool IsRunning
    {
        get => _isRunning;
        private set
        {
            if (_isRunning != value)
            {
                _isRunning = value;
                StateChanged?.Invoke(null, value);
            }
        }
    }
    
    public static CoreMode CurrentMode
    {
        get => _currentMode;
        private set
        {
            if (_currentMode != value)
            {
                _currentMode = value;
                ModeChanged?.Invoke(null, value);
            }
        }
    }

    /// <summary>
    /// Example: from stopped, SetRunning(true) raises ModeChanged(P2P) and then StateChanged(true).
    /// Calling it again with the same arguments raises nothing.
    /// </summary>
    public static void SetRunning(bool isRunning, CoreMode mode = CoreMode.P2P)
    {
        if (isRunning)
        {
            CurrentMode = mode;
        }
        else
        {
            CurrentMode = CoreMode.None;
        }
        IsRunning = isRunning;
    }
}
