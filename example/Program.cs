using Newtonsoft.Json;
using SparkDotNetCore.DetectCore;
using SparkDotNetCore.DetectCore.Entity;
using SparkDotNetCore.RenderCore;
using SparkDotNetCore.RenderCore.Entity;
using System;

// Detects a model as a round and as an oval cut, then renders its hearts and arrows.
if (args.Length != 3)
{
    Console.Error.WriteLine("usage: example <model.obj> <heart.ppm> <arrow.ppm>");
    return 1;
}
var diamond = new Diamond { Obj = args[0] };
Console.WriteLine(JsonConvert.SerializeObject(await new Scanner(diamond).DetectAsync(), Formatting.Indented));
Console.WriteLine(JsonConvert.SerializeObject(await new OvalScanner(diamond).DetectAsync(), Formatting.Indented));
var rayTracing = new DiamondRayTracing(new RayTracingInput { Obj = args[0], Heart = args[1], Arrow = args[2] });
Console.WriteLine(JsonConvert.SerializeObject(await rayTracing.RenderAsync(), Formatting.Indented));
return 0;
