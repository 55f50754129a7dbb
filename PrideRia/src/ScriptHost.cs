/*
 * Hosts an IronPython engine with one persistent scope, so variables set by one run remain visible
 * to later runs. Script output goes into an in-memory stream. After each run that buffer is read
 * out and sent to every handler registered through AddOutputListener, and then it is emptied.
 * ExecuteString runs interactive code directly. ExecuteFile first passes a registration check and
 * binds a fresh ScriptOutput for the script.
 */
using IxvoRix;
using PrideRia.App.Scripting;
using PrideRia.Domain;
using PrideRia.Services;
using IronPython.Hosting;
using Microsoft.Scripting;
using Microsoft.Scripting.Hosting;
using System;
using System.IO;
using System.Text;
using System.Threading;

internal sealed class ScriptHost : IDisposable
{
    private ScriptRuntime _runtime;
    private ScriptEngine _engine;
    private ScriptScope _scope;
    private MemoryStream _output;
    private StreamReader _sr;
    private bool _disposed;
    /// <summary>
    /// Starts as a no-op handler, so OutputString and OutputError can invoke the field without a
    /// null check.
    /// </summary>
    private EventHandler<FileStatusEventArgs> _scriptOutput = delegate (object send, FileStatusEventArgs a) {
    };

    internal ScriptHost()
    {
        this.InitEngine();
    }

    /// <summary>
    /// Combines the handler into the field with a compare-exchange loop. If another thread swapped
    /// the delegate between the read and the exchange, the loop retries on the newer value, so no
    /// concurrent add or remove is lost.
    /// </summary>
    internal void AddOutputListener(EventHandler<FileStatusEventArgs> pNewOutputHandler)
    {
        EventHandler<FileStatusEventArgs> comparand = this._scriptOutput;
        while (true)
        {
            EventHandler<FileStatusEventArgs> location = comparand;
            EventHandler<FileStatusEventArgs> handler3 = (EventHandler<FileStatusEventArgs>) Delegate.Combine(location, pNewOutputHandler);
            comparand = Interlocked.CompareExchange<EventHandler<FileStatusEventArgs>>(ref this._scriptOutput, handler3, location);
            if (ReferenceEquals(comparand, location))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Same retry loop as AddOutputListener, but it removes the handler. Removing a handler that is
    /// not registered leaves the delegate unchanged.
    /// </summary>
    internal void RemoveOutputListener(EventHandler<FileStatusEventArgs> pOutputHandlerToRemove)
    {
        EventHandler<FileStatusEventArgs> comparand = this._scriptOutput;
        while (true)
        {
            EventHandler<FileStatusEventArgs> location = comparand;
            EventHandler<FileStatusEventArgs> handler3 = (EventHandler<FileStatusEventArgs>) Delegate.Remove(location, pOutputHandlerToRemove);
            comparand = Interlocked.CompareExchange<EventHandler<FileStatusEventArgs>>(ref this._scriptOutput, handler3, location);
            if (ReferenceEquals(comparand, location))
            {
                return;
            }
        }
    }

    private void InitEngine()
    {
        this._engine = Python.CreateEngine();
        this._runtime = this._engine.Runtime;
        this._scope = this._engine.CreateScope();
        this._output = new MemoryStream();
        this._sr = new StreamReader(this._output);
        // Redirects the runtime's standard output into _output, read back through _sr after each
        // execution.
        this._runtime.IO.SetOutput(this._output, Encoding.UTF8);
        this._engine.Runtime.LoadAssembly(typeof(ScriptHost).Assembly);
        this._engine.Runtime.LoadAssembly(typeof(AudioFile).Assembly);
        // Exposes the Waves singleton to every script under a resource-named variable.
        this._scope.SetVariable(ResourceStrings.GetString(-782310723), Waves.Instance());
    }

    internal void SetVariable(string pName, object pValue)
    {
        // Removing the name first replaces any earlier binding.
        this._scope.RemoveVariable(pName);
        this._scope.SetVariable(pName, pValue);
    }

    internal void ExecuteString(string pScript)
    {
        ScriptSource source = this._engine.CreateScriptSourceFromString(pScript, SourceCodeKind.InteractiveCode);
        this.ExecuteScript(source);
    }

    /// <summary>
    /// Binds a new ScriptOutput, titled with the file name without its extension, under a fixed
    /// variable name for the duration of the run. ForceClose runs after ExecuteScript returns, and
    /// ExecuteScript catches all exceptions.
    /// </summary>
    internal void ExecuteFile(string pFileName)
    {
        if (this.IsRegistered(100))
        {
            this.OutputString(Environment.NewLine);
            this._scope.RemoveVariable(ResourceStrings.GetString(-782310719));
            ScriptOutput output1 = new ScriptOutput();
            output1.Text = Path.GetFileNameWithoutExtension(pFileName);
            this._scope.SetVariable(ResourceStrings.GetString(-782310719), output1);
            ScriptSource source = this._engine.CreateScriptSourceFromFile(pFileName);
            this.ExecuteScript(source);
            output1.ForceClose();
        }
        else
        {
            ErrorHandler.HandleError(Error.E_UNREGISTERED);
        }
    }

    private void ExecuteScript(ScriptSource pScriptSource)
    {
        try
        {
            pScriptSource.Execute(this._scope);
            // Rewinds to the start so ReadToEnd returns everything the script printed during this
            // run.
            if (this._output.Length > 0L)
            {
                this._output.Seek(0L, SeekOrigin.Begin);
                string pMsg = this._sr.ReadToEnd();
                this.OutputString(pMsg);
            }
        }
        catch (SyntaxErrorException exception)
        {
            // Text the script printed before failing is delivered ahead of the error message, so
            // the order of output is kept.
            this.DeliverBufferedOutput();
            // Syntax errors are formatted by the engine's ExceptionOperations, which give a fuller
            // description than the bare exception message.
            ExceptionOperations service = this._engine.GetService<ExceptionOperations>(new object[0]);
            string message = service.FormatException(exception);
            this.OutputError(message + Environment.NewLine);
        }
        catch (Exception exception3)
        {
            this.DeliverBufferedOutput();
            this.OutputError(exception3.Message + Environment.NewLine);
        }
        finally
        {
            // A fixed closing string follows every run, whether it succeeded or failed. Truncating
            // to 0 keeps one run's output from reaching the next.
            this.OutputString(ResourceStrings.GetString(-782309840));
            this._output.SetLength(0L);
        }
    }

    private void OutputString(string pMsg)
    {
        this._scriptOutput(this, new FileStatusEventArgs(pMsg, false));
    }

    private void OutputError(string pMsg)
    {
        this._scriptOutput(this, new FileStatusEventArgs(pMsg, true));
    }

    private void DeliverBufferedOutput()
    {
        if (this._output.Length > 0L)
        {
            this._output.Seek(0L, SeekOrigin.Begin);
            // The reader's internal buffer is discarded after the seek, so ReadToEnd reads from
            // the stream again instead of returning leftover data.
            this._sr.DiscardBufferedData();
            this.OutputString(this._sr.ReadToEnd());
        }
    }

    /// <summary>
    /// The same guard sequence as in ReverbTimeCache, but with no cached interval, so every
    /// ExecuteFile call runs the full check.
    /// </summary>
    private bool IsRegistered(short pWaitMilliSec)
    {
        bool flag = false;
        if (ProtectionGuard.GetVerified())
        {
            flag = false;
        }
        else
        {
            slocker.Instance().Enter();
            if (ProtectionGuard.ValidateRegistration(false))
            {
                flag = ProtectionGuard.IsStateActive();
            }
            else if (ProtectionGuard.ActivateLicense())
            {
                flag = ProtectionGuard.IsActivated();
            }
            slocker.Instance().Exit();
            if (!flag)
            {
                ProtectionGuard.SetVerifiedState(true);
            }
        }
        return flag;
    }

    /// <summary>
    /// The runtime is shut down before the reader and stream are disposed. _disposed is set even
    /// when pDisposing is false, so any later call does nothing.
    /// </summary>
    protected void Dispose2(bool pDisposing)
    {
        if (!this._disposed)
        {
            if (pDisposing)
            {
                this._runtime.Shutdown();
                this._sr.Dispose();
                this._output.Dispose();
                this._scope = null;
                this._engine = null;
                this._runtime = null;
            }
        }
        this._disposed = true;
    }

    public void Dispose()
    {
        this.Dispose2(true);
        GC.SuppressFinalize(this);
    }
}
