// Stand-in for the maker's logging library ValteMex.Logging (not available): a thin wrapper over log4net
// with the members the product's parts call.
using System;
using System.Diagnostics;
using System.IO;
using log4net;
using log4net.Config;
using log4net.Core;

namespace ValteMex.Logging
{
    public class Log
    {
        private static readonly object configureLock = new object();
        private static bool configured;
        private readonly ILog log;

        public Log()
        {
            Type caller = new StackFrame(1, false).GetMethod()?.DeclaringType;
            log = LogManager.GetLogger(caller ?? typeof(Log));
        }

        public Log(string name)
        {
            log = LogManager.GetLogger(typeof(Log).Assembly, name ?? string.Empty);
        }

        public Log(Type type)
        {
            log = LogManager.GetLogger(type ?? typeof(Log));
        }

        /// <summary>Configures log4net from the file; an empty or missing file gives a console log.</summary>
        public static void Configure(string path)
        {
            lock (configureLock)
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    XmlConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly), new FileInfo(path));
                else if (!configured)
                    BasicConfigurator.Configure(LogManager.GetRepository(typeof(Log).Assembly));
                configured = true;
            }
        }

        public bool IsDebugEnabled { get { return log.IsDebugEnabled; } }
        public bool IsInfoEnabled { get { return log.IsInfoEnabled; } }
        public bool IsWarnEnabled { get { return log.IsWarnEnabled; } }
        public bool IsVerboseEnabled { get { return log.Logger.IsEnabledFor(Level.Verbose); } }

        public void Debug(object message) { log.Debug(message); }
        public void Debug(object message, Exception exception) { log.Debug(message, exception); }
        public void DebugFormat(string format, params object[] args) { log.DebugFormat(format, args); }

        public void Info(object message) { log.Info(message); }
        public void InfoFormat(string format, params object[] args) { log.InfoFormat(format, args); }

        public void Warn(object message) { log.Warn(message); }
        public void Warn(object message, Exception exception) { log.Warn(message, exception); }
        public void WarnFormat(string format, params object[] args) { log.WarnFormat(format, args); }

        public void Error(object message) { log.Error(message); }
        public void Error(object message, Exception exception) { log.Error(message, exception); }
        public void ErrorFormat(string format, params object[] args) { log.ErrorFormat(format, args); }

        public void Verbose(object message)
        {
            log.Logger.Log(typeof(Log), Level.Verbose, message, null);
        }

        public void VerboseFormat(string format, params object[] args)
        {
            if (IsVerboseEnabled)
                Verbose(string.Format(format, args));
        }

        /// <summary>Logs the entry and the exit of a block: <c>using (log.Block()) { ... }</c>.</summary>
        public IDisposable Block()
        {
            return Block(new StackFrame(1, false).GetMethod()?.Name);
        }

        public IDisposable Block(string name)
        {
            return new LogBlock(this, name);
        }

        private sealed class LogBlock : IDisposable
        {
            private readonly Log owner;
            private readonly string name;

            public LogBlock(Log owner, string name)
            {
                this.owner = owner;
                this.name = name;
                owner.DebugFormat("Entering {0}", name);
            }

            public void Dispose()
            {
                owner.DebugFormat("Leaving {0}", name);
            }
        }
    }
}
