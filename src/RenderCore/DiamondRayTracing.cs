/*
 * Sends a RayTracingInput as JSON to the native RenderHeartsArrows in diamond_cut_inspector.dll,
 * copies the returned ANSI text, frees it through the same library's FreeString and parses it into
 * a RayTracingResult. Instance methods reuse JSON built once in the constructor and record the
 * last reply, while static methods serialize on each call and keep no state. None of them catch
 * exceptions, so errors reach the caller or its awaited task.
 */
using Newtonsoft.Json;
using SparkDotNetCore.RenderCore.Entity;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;


namespace SparkDotNetCore.RenderCore
{

    public sealed class DiamondRayTracing
    {
        private RayTracingInput _input;
        private string inputJsonStr;
        /// <summary>
        /// Overwritten by every instance render, so it holds only the most recent native reply
        /// text.
        /// </summary>
        private string resultJsonStr;
        #region 内联方法
        [DllImport(@"SparkCore\diamond_cut_inspector.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr RenderHeartsArrows(string input);
        [DllImport(@"SparkCore\diamond_cut_inspector.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void FreeString(IntPtr str);
        #endregion
        /// <summary>
        /// Serializes the input immediately with default JsonConvert settings, so changes made to
        /// the input object afterwards are not seen by later renders.
        /// </summary>
        public DiamondRayTracing(RayTracingInput input) {
            this._input = input;
            inputJsonStr = JsonConvert.SerializeObject(input);
        }

        /// <summary>
        /// Runs the native call on a pool thread; no token is involved, so a started render cannot
        /// be cancelled from here.
        /// </summary>
        public async Task<RayTracingResult> RenderAsync() {
            return await Task.Run(() =>
            {
                // Obtained before the try, so if the call itself throws there is no pointer to
                // free; a zero pointer gives the deserializer null text.
                IntPtr ptr = RenderHeartsArrows(inputJsonStr);
                try
                {
                    resultJsonStr = Marshal.PtrToStringAnsi(ptr);
                    return JsonConvert.DeserializeObject<RayTracingResult>(resultJsonStr);
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                        FreeString(ptr);
                }
            });
        }
        /// <summary>
        /// Synchronous twin of RenderAsync that blocks the calling thread until the native call
        /// returns.
        /// </summary>
        public RayTracingResult Render(){
            IntPtr ptr = RenderHeartsArrows(inputJsonStr);
            try
            {
                resultJsonStr = Marshal.PtrToStringAnsi(ptr);
                return JsonConvert.DeserializeObject<RayTracingResult>(resultJsonStr);
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    FreeString(ptr);
            }
        }

        /// <summary>
        /// Serialized on the caller's thread before the worker starts, so each call uses a snapshot
        /// of the input at that moment.
        /// </summary>
        public static async Task<RayTracingResult> RenderStaticAsync(RayTracingInput input) {
            string json = JsonConvert.SerializeObject(input);
            return await Task.Run(() =>
            {
                 IntPtr ptr = RenderHeartsArrows(json);
                try
                {
                   return  JsonConvert.DeserializeObject<RayTracingResult>(Marshal.PtrToStringAnsi(ptr));
                }
                finally
                {
                    if (ptr != IntPtr.Zero)
                        FreeString(ptr);
                }
            });
        }
        public static RayTracingResult RenderStatic(RayTracingInput input) {
            string json = JsonConvert.SerializeObject(input);
            IntPtr ptr = RenderHeartsArrows(json);
            try
            {
                return JsonConvert.DeserializeObject<RayTracingResult>(Marshal.PtrToStringAnsi(ptr));
            }
            finally
            {
                if (ptr != IntPtr.Zero)
                    FreeString(ptr);
            }
        }
    }
}
