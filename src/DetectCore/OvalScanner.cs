/*
 * Runs one diamond detection at a time through oval.dll. A Diamond, or JSON supplied by the
 * caller, goes to DetectDiamond as text; the ANSI reply is copied, released through the library's
 * FreeString and parsed into a DiaResult. A status field shared by the detect methods, Cancel and
 * Dispose blocks overlapping runs and records how the last run ended. Failures inside a run come
 * back as a DiaResult with an error status rather than as an exception.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SparkDotNetCore.Common;
using SparkDotNetCore.Common.Helper;
using SparkDotNetCore.DetectCore.Entity;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using SparkDotNetCore.DetectCore.Enum;

namespace SparkDotNetCore.DetectCore
{
    public class OvalScanner
    {
        /// <summary>
        /// CharSet.Ansi sends the JSON as ANSI text, so characters outside the system code page may
        /// not reach the library intact.
        /// </summary>
        [DllImport(@"SparkCore\oval.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr DetectDiamond(string input);
        /// <summary>
        /// This lets Cancel reach a DetectDiamond call that is already blocking in native code,
        /// which the managed token alone cannot interrupt.
        /// </summary>
        [DllImport(@"SparkCore\oval.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CancelDetection();
        /// <summary>
        /// Text from DetectDiamond is handed back here, to the library that allocated it.
        /// </summary>
        [DllImport(@"SparkCore\oval.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void FreeString(IntPtr str);
        public Diamond Diamond { get; }
        public DiaResult DiaResult { get; private set; }
        private DetectionStatus _detectionStatus;
        private CancellationTokenSource _cts;
        public DetectionStatus Status => _detectionStatus;
        /// <summary>
        /// This holds the raw native text of the latest run, and keeps it even when cancellation
        /// makes that run report USER_CANCLE instead.
        /// </summary>
        private string _result;
        public string Result => _result;

        /// <summary>
        /// NullValueHandling.Ignore leaves DiaResult properties at their defaults wherever the
        /// native JSON holds null.
        /// </summary>
        private JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new DefaultValueContractResolver(), NullValueHandling = NullValueHandling.Ignore };

        public OvalScanner(Diamond diamond)
        {
            Diamond = diamond ?? throw new ArgumentNullException(nameof(diamond));
        }

        /// <summary>
        /// The result is both returned and stored in DiaResult; calling again while a run is
        /// Detecting throws InvalidOperationException rather than queuing the call.
        /// </summary>
        public async Task<DiaResult> DetectAsync()
        {
            if (_detectionStatus == DetectionStatus.Detecting)
                throw new InvalidOperationException("DETECTING");

            _cts = new CancellationTokenSource();
            // The run reads its own token, which stays usable after Dispose releases the source.
            var token = _cts.Token;
            _detectionStatus = DetectionStatus.Detecting;
            // This runs outside the try, so an exception from serialization reaches the caller
            // instead of becoming a DiaResult.
            var inputJson = JsonHelper.ToSnakeCaseJson(Diamond);
            try
            {
                // Because it is given the token, Task.Run skips the worker if cancellation comes
                // before the worker starts, and control lands in the cancel handler.
                return await Task.Run(() =>
                {
                    IntPtr ptr = IntPtr.Zero;
                    try
                    {
                        ptr = DetectDiamond(inputJson);
                        // A zero pointer yields null here; copying the text lets the native buffer
                        // be freed in the finally.
                        _result = Marshal.PtrToStringAnsi(ptr);
                        // The token is checked only after the native call returns. Example: Cancel
                        // is called during DetectDiamond; the call returns, this line throws, the
                        // finally frees ptr and sets Complete, and then the outer catch overwrites
                        // that with Cancel and returns USER_CANCLE.
                        token.ThrowIfCancellationRequested();
                        if (_result == null || string.IsNullOrWhiteSpace(_result))
                        {
                            DiaResult = new DiaResult()
                            {
                                ErrorMsg = "DETECTING_RESULT_ISNULL:" + _result,
                                Status = "DETECTING_RESULT_ISNULL"
                            };
                            return DiaResult;
                        }
                        // Malformed text throws here and is reported by the general catch as
                        // DETECTING_EXCEPTION with the parser's message.
                        return DiaResult = JsonConvert.DeserializeObject<DiaResult>(Result,settings);
                    }
                    finally
                    {
                        if (ptr != IntPtr.Zero)
                            FreeString(ptr);
                        _detectionStatus = DetectionStatus.Complete;
                    }
                }, _cts.Token);
            }
            catch (OperationCanceledException)
            {
                _detectionStatus = DetectionStatus.Cancel;
                DiaResult = new DiaResult();
                DiaResult.ErrorMsg = "USER_CANCLE";
                DiaResult.Status = "USER_CANCLE";
                return DiaResult;
            }
            catch (Exception ex)
            {
                _detectionStatus = DetectionStatus.Fail;
                DiaResult = new DiaResult();
                DiaResult.ErrorMsg = "DETECTING_EXCEPTION：" + ex.Message;
                DiaResult.Status = "DETECTING_EXCEPTION";
                return DiaResult;
            }
        }
        /// <summary>
        /// Same flow as DetectAsync, except that the caller's JSON string goes to the native call
        /// unchanged and Diamond is not read.
        /// </summary>
        public async Task<DiaResult> DetectAsyncByJsonStr(string inputJson)
        {
            if (_detectionStatus == DetectionStatus.Detecting)
                throw new InvalidOperationException("DETECTING");
            _cts = new CancellationTokenSource();
            var token = _cts.Token;
            _detectionStatus = DetectionStatus.Detecting;
            try
            {
                return await Task.Run(() =>
                {
                    IntPtr ptr = IntPtr.Zero;
                    try
                    {
                        ptr = DetectDiamond(inputJson);
                        _result = Marshal.PtrToStringAnsi(ptr);
                        token.ThrowIfCancellationRequested();
                        if (_result == null || string.IsNullOrWhiteSpace(_result))
                        {
                            DiaResult = new DiaResult()
                            {
                                ErrorMsg = "DETECTING_RESULT_ISNULL:" + _result,
                                Status = "DETECTING_RESULT_ISNULL"
                            };
                            return DiaResult;
                        }
                        return DiaResult = JsonConvert.DeserializeObject<DiaResult>(Result,settings);
                    }
                    finally
                    {
                        if (ptr != IntPtr.Zero)
                            FreeString(ptr);
                        _detectionStatus = DetectionStatus.Complete;
                    }
                }, _cts.Token);
            }
            catch (OperationCanceledException)
            {
                _detectionStatus = DetectionStatus.Cancel;
                DiaResult = new DiaResult();
                DiaResult.ErrorMsg = "USER_CANCLE";
                DiaResult.Status = "USER_CANCLE";
                return DiaResult;
            }
            catch (Exception ex)
            {
                _detectionStatus = DetectionStatus.Fail;

                DiaResult = new DiaResult();
                DiaResult.ErrorMsg = "DETECTING_EXCEPTION：" + ex.Message;
                DiaResult.Status = "DETECTING_EXCEPTION";
                return DiaResult;
            }
        }
        /// <summary>
        /// Acts only while a run is Detecting and not yet cancelled, so _cts is never read before a
        /// run creates it, and repeat calls do nothing.
        /// </summary>
        public void Cancel()
        {
            if (_detectionStatus == DetectionStatus.Detecting && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
                // The token is cancelled before the native cancel, so if DetectDiamond returns in
                // response, the token already reports cancellation.
                CancelDetection();
            }
        }
        
        #region IDisposable
        private bool _disposed;
        /// <summary>
        /// Repeat calls return at once; otherwise this cancels any active run and disposes the
        /// latest token source.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
                return;
            Cancel();
            _cts?.Dispose();
            _disposed = true;
            GC.SuppressFinalize(this);
        }
        ~OvalScanner() { Dispose(); }
        #endregion
    }
}
