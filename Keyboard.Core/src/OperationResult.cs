/*
 * Result type with a success flag, message, optional code and exception. The generic form adds a
 * Data payload and, when disposed, disposes that payload if it is IDisposable, so it fits a using
 * block.
 */
using System;

namespace Keyboard.Core
{
    public class OperationResult
    {
        public bool Success { get; set; }

        public string Message { get; set; }
        public string Code { get; set; }
        public Exception Error { get; set; }

        public OperationResult()
        {

        }

        public OperationResult(bool success, string message, string code = null)
        {
            this.Success = success;
            this.Message = message;
            this.Code = code;
        }
    }

    public class OperationResult<T> : OperationResult, IDisposable
    {
        public T Data { get; set; }

        public void Dispose()
        {
            // A null Data fails the type test and is skipped. Data is not cleared, so disposing
            // twice disposes the payload twice.
            if (Data is IDisposable disposable)
                disposable.Dispose();
        }

        public OperationResult()
        {
        }

        public OperationResult(bool success, string message, string code = null) : base(success, message, code)
        {
        }
    }
}
