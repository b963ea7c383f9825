/*
 * Performs the same single-run detection as OvalScanner, but against diamond_cut_inspector.dll,
 * the library that DiamondRayTracing also renders through. Input JSON goes to the native
 * DetectDiamond on a pool thread, and the returned text is copied, freed by that library's
 * FreeString and parsed into a DiaResult. The status field gates new runs and ends as Complete,
 * Cancel or Fail. Cancel pairs the managed token with the native CancelDetection.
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
    public sealed class Scanner
    {
        /// <summary>
        /// All three entry points bind to diamond_cut_inspector.dll, so a pointer from this
        /// DetectDiamond goes back to this FreeString, not to the one in OvalScanner.
        /// </summary>
        [DllImport(@"SparkCore\diamond_cut_inspector.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr DetectDiamond(string input);
        [DllImport(@"SparkCore\diamond_cut_inspector.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void CancelDetection();
        [DllImport(@"SparkCore\diamond_cut_inspector.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void FreeString(IntPtr str);
        public Diamond Diamond { get; }
        public DiaResult DiaResult { get; private set; }
        /// <summary>
        /// Written by the worker's finally and by the catch blocks, and read by the busy check and
        /// by Cancel on the caller's side; Detecting marks a run in flight.
        /// </summary>
        private DetectionStatus _detectionStatus;
        private CancellationTokenSource _cts;
        public DetectionStatus Status => _detectionStatus;
        private string _result;
        public string Result => _result;
        /// <summary>
        /// With NullValueHandling.Ignore, a null in the native JSON leaves the matching DiaResult
        /// property untouched.
        /// </summary>
        private JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new DefaultValueContractResolver(), NullValueHandling = NullValueHandling.Ignore };
        public Scanner(Diamond diamond)
        {
            Diamond = diamond ?? throw new ArgumentNullException(nameof(diamond));
        }

        /// <summary>
        /// Yields either the parsed DiaResult or a DiaResult whose Status names the failure, and
        /// that object also becomes the DiaResult property.
        /// </summary>
        public async Task<DiaResult> DetectAsync()
        {
            if (_detectionStatus == DetectionStatus.Detecting){
                throw new InvalidOperationException("DETECTING");
            }
            _cts = new CancellationTokenSource();
            // The run reads its own token, which stays usable after Dispose releases the source.
            var token = _cts.Token;
            _detectionStatus = DetectionStatus.Detecting;
            // Serialized before the try block, so errors here propagate to the caller instead of
            // producing a DiaResult.
            var inputJson = JsonHelper.ToSnakeCaseJson(Diamond);
            try
            {
                // If the token is already cancelled when Task.Run schedules this work, the worker
                // never runs and the cancel handler answers.
                return await Task.Run(() =>
                {
                    IntPtr ptr = IntPtr.Zero;
                    try
                    {
                        ptr = DetectDiamond(inputJson);
                        // Copies the native text, which is null for a zero pointer, so the buffer
                        // can be freed afterwards.
                        _result = Marshal.PtrToStringAnsi(ptr);
                        // A blocking native call cannot see the token, so the token is checked
                        // once the call returns; a cancelled run then reports USER_CANCLE, though
                        // _result keeps the text.
                        token.ThrowIfCancellationRequested();
                        // Null or whitespace-only text is reported as DETECTING_RESULT_ISNULL
                        // without parsing.
                        if (_result == null || string.IsNullOrWhiteSpace(_result)){
                            DiaResult = new DiaResult(){ErrorMsg = "DETECTING_RESULT_ISNULL:" + _result,Status = "DETECTING_RESULT_ISNULL"};
                            return DiaResult;
                        }
                        return DiaResult = JsonConvert.DeserializeObject<DiaResult>(Result,settings);
                    }
                    finally
                    {
                        // Frees the native text on every exit from the worker; the Complete set
                        // here is overwritten by the outer catch if an exception escapes.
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
        /// Skips serializing Diamond: the given string is sent to DetectDiamond as is, with
        /// otherwise identical status and error handling.
        /// </summary>
        public async Task<DiaResult> DetectAsyncByJsonStr(string inputJson)
        {
            if (_detectionStatus == DetectionStatus.Detecting){
                throw new InvalidOperationException("DETECTING");
            }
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
                            DiaResult = new DiaResult(){ErrorMsg = "DETECTING_RESULT_ISNULL:" + _result,Status = "DETECTING_RESULT_ISNULL"};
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
        /// Does nothing unless a run is Detecting and its token is not yet cancelled; the status
        /// test comes first, so a null _cts is never touched.
        /// </summary>
        public void Cancel()
        {
            if (_detectionStatus == DetectionStatus.Detecting && !_cts.IsCancellationRequested)
            {
                _cts.Cancel();
                // Called after the token is cancelled, so a native return that this triggers finds
                // the token already cancelled.
                CancelDetection();
            }
        }
        #region IDisposable
        private bool _disposed;
        /// <summary>
        /// Marks itself disposed after cancelling any run and disposing the current source, and
        /// later calls return immediately.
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
        ~Scanner() { Dispose(); }
        #endregion
    }
}
