/*
 * Runs the round and oval scanners on the example's round brilliant and on models that Models
 * writes. Each test checks the reply's Status and chosen measurements, and that the scanner keeps
 * that same reply in DiaResult. Further tests cover a second call during a run, Cancel and Dispose
 * mid-run, and a model that fails to load.
 */
using Newtonsoft.Json;
using SparkDotNetCore.DetectCore;
using SparkDotNetCore.DetectCore.Entity;
using SparkDotNetCore.DetectCore.Enum;
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace SparkDotNetCore.Tests
{
    /// <summary>
    /// Detection through Scanner and OvalScanner. They stay in one class, so that no run here
    /// overlaps another's cancel in the native library.
    /// </summary>
    public class DetectTests
    {
        [Fact]
        public async Task RoundCutAnswersTheModelsMeasurements()
        {
            var scanner = new Scanner(new Diamond { Obj = Models.Round });
            var result = await scanner.DetectAsync();
            Assert.Equal("SUCCESS", result.Status);
            Assert.Equal(6.5, result.DiameterDetail.DIAMETER_1, 0.001);
            Assert.Equal(56.9, result.TableDetail.TABLE_1, 0.1);
            Assert.Equal(14.8, result.CrownHeightDetail.CROWN_HEIGHT_1, 0.1);
            Assert.Equal(40.75, result.PavAngleDetail.PAV_ANGLE_1, 0.01);
            Assert.Equal(0, result.GirdleBezelDetail.GIRDLE_BEZEL_1);
            // Once DetectAsync finishes, Status reads Complete and DiaResult holds the very object
            // that was returned.
            Assert.Equal(DetectionStatus.Complete, scanner.Status);
            Assert.Same(result, scanner.DiaResult);
        }

        [Fact]
        public async Task CallerJsonIsDetectedAndABlankReplyIsReported()
        {
            var scanner = new Scanner(new Diamond());
            // The Diamond given to the constructor has no Obj, so a SUCCESS reply shows that the
            // caller's JSON is what gets detected.
            var result = await scanner.DetectAsyncByJsonStr(JsonConvert.SerializeObject(new { obj = Models.Round }));
            Assert.Equal("SUCCESS", result.Status);
            Assert.Equal(6.5, result.DiameterDetail.DIAMETER_5, 0.001);
            Assert.Same(result, scanner.DiaResult);

            // An empty string gives a reply instead of an exception, and that reply replaces the
            // earlier one in DiaResult.
            result = await scanner.DetectAsyncByJsonStr("");
            Assert.Equal("DETECTING_RESULT_ISNULL", result.Status);
            Assert.Same(result, scanner.DiaResult);
        }

        [Fact]
        public async Task OvalCutAnswersItsTwoWidths()
        {
            // Write(1.5, 16) spreads girdle x over -1.5..1.5, and vertex 4 sits at 90 degrees, so
            // y spans -1..1: widths of 3 and 2.
            var scanner = new OvalScanner(new Diamond { Obj = Models.Write(1.5, 16) });
            var result = await scanner.DetectAsync();
            Assert.Equal("SUCCESS", result.Status);
            Assert.Equal(3, result.DiameterDetail.DIAMETER_1, 0.001);
            Assert.Equal(2, result.DiameterDetail.DIAMETER_5, 0.001);
            Assert.Same(result, scanner.DiaResult);
        }

        [Fact]
        public async Task ASecondRunIsRefusedAndCancelEndsTheFirst()
        {
            // A girdle of 300000 vertices keeps the first run going while the second call is made.
            var scanner = new Scanner(new Diamond { Obj = Models.Write(1, 300000) });
            var running = scanner.DetectAsync();
            var refused = await Assert.ThrowsAsync<InvalidOperationException>(() => scanner.DetectAsync());
            Assert.Equal("DETECTING", refused.Message);

            // After Cancel the pending task still completes normally, with a USER_CANCLE reply.
            scanner.Cancel();
            var result = await running;
            Assert.Equal("USER_CANCLE", result.Status);
            Assert.Equal(DetectionStatus.Cancel, scanner.Status);

            // The writer opens once native code reads the model, so Dispose lands mid-run.
            var fifo = Models.Fifo();
            var oval = new OvalScanner(new Diamond { Obj = fifo });
            running = oval.DetectAsync();
            using (new StreamWriter(fifo))
                oval.Dispose();
            Assert.Equal("USER_CANCLE", (await running).Status);
            Assert.Equal(DetectionStatus.Cancel, oval.Status);
        }

        [Fact]
        public async Task AFailedModelLoadReachesTheCallerWithItsReason()
        {
            // For a path that does not exist, the measurement sets stay at their zero defaults.
            var result = await new OvalScanner(new Diamond { Obj = "missing.obj" }).DetectAsync();
            Assert.Equal("MODEL_LOAD_FAILED", result.Status);
            Assert.Contains("missing.obj", result.ErrorMsg);
            Assert.Equal(0, result.DiameterDetail.DIAMETER_1);
        }
    }
}
