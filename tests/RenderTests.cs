/*
 * Renders hearts and arrows through the instance and static async calls of DiamondRayTracing and
 * checks each written image's header, size and content. A model that does not exist must answer
 * FAILED with its path in the message.
 */
using SparkDotNetCore.RenderCore;
using SparkDotNetCore.RenderCore.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace SparkDotNetCore.Tests
{
    public class RenderTests
    {
        private static RayTracingInput Input(string obj)
        {
            // Each input gets its own temporary directory, so the two renders in one test never
            // share output files.
            var dir = Directory.CreateTempSubdirectory().FullName;
            return new RayTracingInput { Obj = obj, Heart = Path.Combine(dir, "heart.ppm"), Arrow = Path.Combine(dir, "arrow.ppm"), Width = 64, Height = 48 };
        }

        private static void AssertImages(RayTracingInput input)
        {
            foreach (var image in new[] { input.Heart, input.Arrow })
            {
                var bytes = File.ReadAllBytes(image);
                // A binary PPM header for 64 by 48 is 13 ASCII bytes, followed by 3 bytes per
                // pixel: 13 + 9216 = 9229 bytes.
                Assert.Equal("P6\n64 48\n255\n", Encoding.ASCII.GetString(bytes, 0, 13));
                Assert.Equal(13 + 64 * 48 * 3, bytes.Length);
                // At least one non-zero pixel byte is required, so an all-black image fails.
                Assert.Contains(bytes.Skip(13), b => b != 0);
            }
        }

        [Fact]
        public async Task HeartsAndArrowsAreWrittenAtTheInputsSize()
        {
            var input = Input(Models.Round);
            Assert.Equal("SUCCESS", (await new DiamondRayTracing(input).RenderAsync()).Status);
            AssertImages(input);

            input = Input(Models.Round);
            Assert.Equal("SUCCESS", (await DiamondRayTracing.RenderStaticAsync(input)).Status);
            AssertImages(input);
        }

        [Fact]
        public void AModelThatIsNotThereAnswersFailed()
        {
            var result = DiamondRayTracing.RenderStatic(Input("missing.obj"));
            Assert.Equal("FAILED", result.Status);
            Assert.Contains("missing.obj", result.Meassage);
        }
    }
}
