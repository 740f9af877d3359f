/*
 * Registers one drawing routine under the id "BBT_Y_TS_D_0" and returns the callback that builds
 * it. The callback derives dimensions from the numeric parameters and makes four closed four-point
 * profiles, each lying in a plane of constant X. It lofts two pairs of profiles into two solids,
 * unions them and deletes the profiles. It then turns the solid about Z, moves it to (x, y, z),
 * writes every parameter onto it as extended data and colours it.
 */
using MainFormWithIterface;
using Mrx.Plugin;
using System;
using System.Collections.Generic;
using System.Drawing;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_BBT_Y_TS_D_0
{
    public class DrawMethod_BBT_Y_TS_D_0 : IDrawMethod
    {
        /// <summary>
        /// Any key read below that is absent from d or s makes the dictionary indexer throw
        /// KeyNotFoundException, and the solid is not finished.
        /// </summary>
        public (string[] ids, Action<Dictionary<string, string>, Dictionary<string, double>, List<ulong>> createMethod) DrawMethod()
        {
            return (new string[] { "BBT_Y_TS_D_0" }, (s, d, tempIds) =>
            {
                double TSL1 = d["TSL1"];//凸榫参数
                double TSL2 = d["TSL2"];
                double TSL3 = d["TSL3"];
                double TSW1 = d["TSW1"];
                double TSW2 = d["TSW2"];
                double TSW3 = d["TSW3"];
                double TMH = d["TMH"];
                double TSH = d["TSH"];
                double lDeviation = 5;
                double tan = Math.Tan(d["P"] * Math.PI / 180);
                double W = d["W"];
                // Dividing by sin(a) stretches a length along the slant: a = 90 keeps it unchanged
                // and a = 30 doubles it.
                double ArcToA = d["a"] * Math.PI / 180;
                double WZK1 = TSW1 + TSW2;//整块宽度                

                double TSHH1 = (TSL2 + TSL3) / Math.Sin(ArcToA);
                double TSHH2 = TSL2 / Math.Sin(ArcToA);

                // Once the -lDeviation added in the points is applied, the 5 cancels, so the top Z
                // is -TMH - (WZK1 - W) / sin(a) * tan(P).
                double lLargeH = lDeviation - TMH - (WZK1 - W) / Math.Sin(ArcToA) * tan;
                double lSmallH = lDeviation - TMH - (WZK1 - W) / Math.Sin(ArcToA) * tan + TSW3 / Math.Sin(ArcToA) * tan;
                double lSmallH2 = lDeviation - TMH - (WZK1 - W) / Math.Sin(ArcToA) * tan + TSW2 / Math.Sin(ArcToA) * tan;

                double ZBGD = TMH + TSH;//板子高度

                double LTSH = TSL1 / Math.Sin(ArcToA);

                // Y shift from skewing the block by |a - 90°|: it is 0 at a = 90, and about 0.577
                // * WZK1 at a = 60.
                double widthOffset = WZK1 * Math.Tan(Math.Abs(ArcToA - Math.PI / 2));
                double c = TSW3 * Math.Tan(Math.Abs(ArcToA - Math.PI / 2));
                double c2 = TSW2 * Math.Tan(Math.Abs(ArcToA - Math.PI / 2));

                double x = d["x"];
                double y = d["y"];
                double z = d["z"];
                double northAngle = d["北偏角"];

                // Each profile runs down to Z = -ZBGD, so every solid reaches the full board
                // height TMH + TSH.
                Point[] tempPoints = { new Point(WZK1, -widthOffset + LTSH - TSHH1, -lDeviation + lLargeH), new Point(WZK1, -widthOffset + LTSH, -lDeviation + lLargeH), new Point(WZK1, -widthOffset + LTSH, -ZBGD), new Point(WZK1, -widthOffset + LTSH - TSHH1, -ZBGD) }; //X轴方向板材边框，第一块
                Point[] tempPoints1 = { new Point(WZK1 - TSW3, -widthOffset + LTSH + c - TSHH1, -lDeviation + lSmallH), new Point(WZK1 - TSW3, -widthOffset + LTSH + c, -lDeviation + lSmallH), new Point(WZK1 - TSW3, -widthOffset + LTSH + c, -ZBGD), new Point(WZK1 - TSW3, -widthOffset + LTSH + c - TSHH1, -ZBGD) };//凸榫，上下平齐
                Point[] tempPoints2 = { new Point(WZK1 - TSW3, -widthOffset + LTSH + c - TSHH2, -lDeviation + lSmallH), new Point(WZK1 - TSW3, -widthOffset + LTSH + c, -lDeviation + lSmallH), new Point(WZK1 - TSW3, -widthOffset + LTSH + c, -ZBGD), new Point(WZK1 - TSW3, -widthOffset + LTSH + c - TSHH2, -ZBGD) };//2号块，上下平齐 
                Point[] tempPoints3 = { new Point(TSW1, LTSH - widthOffset + c2 - TSHH2, -lDeviation + lSmallH2), new Point(TSW1, LTSH - widthOffset + c2, -lDeviation + lSmallH2), new Point(TSW1, LTSH - widthOffset + c2, -ZBGD), new Point(TSW1, LTSH - widthOffset + c2 - TSHH2, -ZBGD) };//榫卯右下角

                // Each call gets a reference to the first point and the count of four.
                ulong tid1 = CCreateObject.CreatePline(ref tempPoints[0], tempPoints.Length, true);
                ulong tid2 = CCreateObject.CreatePline(ref tempPoints1[0], tempPoints1.Length, true);
                ulong tid3 = CCreateObject.CreatePline(ref tempPoints2[0], tempPoints2.Length, true);
                ulong tid4 = CCreateObject.CreatePline(ref tempPoints3[0], tempPoints3.Length, true);

                // The first loft joins X = WZK1 to X = WZK1 - TSW3, both TSHH1 long in Y. The
                // second joins X = WZK1 - TSW3 to X = TSW1, both TSHH2 long.
                ulong[] pol1 = { tid1, tid2 };
                ulong[] pol2 = { tid3, tid4 };
                ulong result1 = CCreateObject.LoftSolid(ref pol1[0], pol1.Length);
                ulong result2 = CCreateObject.LoftSolid(ref pol2[0], pol2.Length);

                ulong[] boolset = { result1, result2 };
                ulong result6 = CCreateObject.BoolUnion(ref boolset[0], boolset.Length);

                // The profiles are deleted only after lofting and union have used them, leaving
                // result6 as the one object.
                CCreateObject.ObjectDelete(tid1);
                CCreateObject.ObjectDelete(tid2);
                CCreateObject.ObjectDelete(tid3);
                CCreateObject.ObjectDelete(tid4);

                // The rotation comes before the move, so the solid turns about the local origin
                // and not about its final position.
                CCreateObject.ObjectTransform_Z(result6, northAngle);

                CCreateObject.ObjectMove(result6, new Point(), new Point(x, y, z));

                foreach (var item in s)
                {
                    Tools.AddXData(result6, item.Key, item.Value);
                }
                foreach (var item in d)
                {
                    // Numbers are stored as text through double.ToString(), which formats with the
                    // current culture.
                    Tools.AddXData(result6, item.Key, item.Value.ToString());
                }

                // The color text may be a colour name or "#RRGGBB". Only R, G and B are passed on,
                // so alpha is dropped.
                var color = (Color)new System.Web.UI.WebControls.WebColorConverter().ConvertFromString(s["color"]);
                Tools.SetObjectColor(result6, color.R, color.G, color.B);
            });
        }
    }
}
