using System;
using System.Threading;
using System.Threading.Tasks;
using SiProven.Droid.Database;
using SiProVen.Shared.Extensions;
using SiProVen.Shared.Requests;
using SiProVen.Shared.WebServices;

namespace SiProven.Droid.FrameWork.Application
{
    /// <summary>
    /// Error reports: kept in the errors table until a sync sends them, or sent at once from the
    /// crash screen (kept for the next sync when that fails).
    /// </summary>
    public static class ErrorHelper
    {
        public static async Task AddToPendingErrors(Exception ex, ErrorRequest.Code code)
        {
            await AddToPendingErrors(Create(code, ex?.Message, ex?.StackTrace));
        }

        /// <summary>
        /// Any reply other than Error counts as sent; no reply or an Error reply runs onError.
        /// </summary>
        public static async Task Send(ErrorRequest.Code code, string message, string stackTrace, CancellationTokenSource cts,
            Action<Cls_ServiceResponse<object>> onSuccess, Action<Exception> onError)
        {
            var request = Create(code, message, stackTrace);
            Cls_ServiceResponse<object> response = null;
            Exception failure = null;
            try
            {
                response = await Cls_ServiceRequest.Instance.SetError(request, cts);
                if (response == null || response.Status == null || response.Status.Code == ResultStatus.ResultCode.Error)
                    failure = new Exception(response?.Status?.Description ?? "No response");
            }
            catch (Exception ex)
            {
                failure = ex;
            }

            if (failure == null)
            {
                onSuccess?.Invoke(response);
            }
            else
            {
                await AddToPendingErrors(request);
                onError?.Invoke(failure);
            }
        }

        private static ErrorRequest Create(ErrorRequest.Code code, string message, string stackTrace)
        {
            return new ErrorRequest
            {
                codigo = code,
                mensaje = message,
                stack_trace = stackTrace,
                fecha = DateTime.Now.ToStandardFormat(),
                user_id = Cls_Login.UserId,
                sync = 0
            };
        }

        private static async Task AddToPendingErrors(ErrorRequest request)
        {
            try
            {
                await Repository.Instance.Connection.InsertAsync(request);
            }
            catch (Exception)
            {
            }
        }
    }
}
