/*
 * Registers one drawing routine under the name "MSZk" that builds a single CAD solid from numeric
 * parameters. DrawModule computes two rectangular cross-sections at local x = -l11 and x = -(l11 +
 * l12), lofts them into a body, lofts a thin slab along its top, and unions the two. The union is
 * rotated about z, moved to (x, y, z), tagged with every input entry as extended data, coloured
 * and registered with VolumeDiff. Each profile polyline is deleted once its loft exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Web.UI.WebControls;
using MainFormWithIterface;
using Mrx.Plugin;
using static Mrx.Plugin.CCommonCAD;
using static Mrx.Plugin.CCreateObject;
using static Mrx.Plugin.Tools;
using Point = Mrx.Plugin.Point;

namespace DrawMethod_MSZk
{
    public class DrawMethod_MSZk : MainFormWithIterface.IDrawMethod
    {
        /// <summary>
        /// The delegate takes the string attributes, the numeric parameters and a temporary id
        /// list; DrawModule never reads the list.
        /// </summary>
        public ( string[] name, Action<Dictionary<string, string>, Dictionary<string, double> , List<ulong>>) DrawMethod()
        {
            return (new string[] {"MSZk"}, DrawModule);
        }

        /// <param name="s">string:模块属性</param>
        /// <param name="d">double:模块特征信息</param>
        /// <param name="tempIds">临时变量</param>
        private void DrawModule(Dictionary<string, string> s, Dictionary<string, double> d, List<ulong> tempIds)
        {
            // Every key read from d or s below must exist, or the dictionary indexer throws
            // KeyNotFoundException.
            double snmz = d["H"];
            double tkhd = d["h"];
            double tcgd1 =d["H1"];
            double tcdd2 =d["H2"];
            double zk1 = d["L1"];
            double zk2 = d["L2"];
            double tcpd = d["W"];
            double tcba = d["ha"] * Math.PI / 180; //弧度
            double tcva = d["va"] * Math.PI / 180;
            double lineAngle = d["a"] * Math.PI / 180; //模块连线与道路中心线的夹角
            // Inset and lift applied to the second top profile so the top loft has a small
            // thickness.
            double k = 0.05;
            //参数
            double z0 = snmz + tcgd1;
            // Only L1 is projected by the horizontal angle; for L1 = 10 and ha = 60 degrees, l11 =
            // 5, while L2 is used as given.
            double l11 = zk1 * Math.Cos(tcba);
            double l12 = zk2;
            double tcba0 = -tcba;
            double tcva0 = -tcva;
            // Negating the angle makes a positive va lower z as x grows more negative: va = 45
            // degrees and l11 = 5 give zoffset1 = z0 + h - 5.
            double zoffset1 = l11 * Math.Tan(tcva0) + z0 + tkhd;
            double zoffset2 = (l11 + l12) * Math.Tan(tcva0) + z0 + tkhd;
            // The y shift follows the same sign rule with ha, so each section is centred at its
            // own y offset.
            double yoffset1 = l11 * Math.Tan(tcba0);
            double yoffset2 = (l11 + l12) * Math.Tan(tcba0);
            //模块中心坐标，z 为相对坐标
            double x0 = d["x"];
            double y0 = d["y"];
            double z0a = d["z"];
            double rotateAngle = d["北偏角"]; //逆时针

            //第一部分
            Point[] pts1 = new Point[] {
                 new Point(-l11 , yoffset1 - 0.5 * tcpd , zoffset1 + tcdd2),
                 new Point(-l11 , yoffset1 - 0.5 * tcpd , zoffset1),
                 new Point(-l11 , yoffset1 + 0.5 * tcpd , zoffset1),
                 new Point(-l11 , yoffset1 + 0.5 * tcpd , zoffset1 + tcdd2),
                      };
            // Same W-by-H2 rectangle, at the far end of both lengths.
            Point[] pts2 = new Point[] {
                 new Point( -l11-l12, yoffset2 - 0.5 * tcpd , zoffset2 + tcdd2),
                 new Point( -l11-l12, yoffset2 - 0.5 * tcpd , zoffset2 ),
                 new Point( -l11-l12, yoffset2 + 0.5 * tcpd , zoffset2),
                 new Point( -l11-l12, yoffset2 + 0.5 * tcpd , zoffset2 + tcdd2),
                      };
            var id1 = CreatePline(ref pts1[0], pts1.Length, true);
            var id2 = CreatePline(ref pts2[0], pts2.Length, true);
            var ids = new ulong[] { id1, id2 };
            var id3 = LoftSolid(ref ids[0], ids.Length);
            ObjectDelete(id1);
            ObjectDelete(id2);

            //第二部分
            Point[] pts3 = new Point[] {  
                 new Point( -l11-l12, yoffset2 - 0.5 * tcpd, zoffset2 + tcdd2),
                 new Point( -l11, yoffset1 - 0.5 * tcpd, zoffset1 + tcdd2),
                 new Point( -l11, yoffset1 + 0.5 * tcpd, zoffset1 + tcdd2) ,
                 new Point( -l11-l12, yoffset2 + 0.5 * tcpd , zoffset2 + tcdd2)
                     };
            // Inset by k on both y sides and raised by k, so lofting pts3 to pts4 yields a
            // wedge-shaped slab on the body's top face.
            Point[] pts4 = new Point[] {  
                 new Point( -l11-l12 + k, yoffset2 - 0.5 * tcpd + k, zoffset2 + tcdd2 + k),
                 new Point( -l11 , yoffset1 - 0.5 * tcpd + k, zoffset1 + tcdd2 + k),
                 new Point( -l11 , yoffset1 + 0.5 * tcpd - k, zoffset1 + tcdd2 + k) ,
                 new Point( -l11-l12 + k, yoffset2 + 0.5 * tcpd - k, zoffset2 + tcdd2 + k)
                     };
             var id4 = CreatePline(ref pts3[0], pts3.Length, true);
             var id5 = CreatePline(ref pts4[0], pts4.Length, true);
             var ids1 = new ulong[] { id4, id5 };
             var id6 = LoftSolid(ref ids1[0], ids1.Length);
             ObjectDelete(id4);
             ObjectDelete(id5);

             //合并+变换
            var ids2 = new ulong[] { id3, id6 };
            // Rotation runs before the move so the solid turns about the local origin, not about
            // the CAD position.
            var id7 = BoolUnion(ref ids2[0], ids2.Length);
            CCreateObject.ObjectTransform_Z(id7, rotateAngle);//绕z轴旋转
            ObjectMove(id7, new Point(0, 0, 0), new Point(x0, y0, z0a)); //坐标转回CAD空间

            /// 设置外部数据
            foreach (var prop in s)
            {
                AddXData(id7, prop.Key, prop.Value);
            }
            foreach (var prop in d)
            {
                // Numbers are stored as their ToString text.
                AddXData(id7, prop.Key, prop.Value.ToString());
            }

            // s["color"] is parsed by WebColorConverter, which accepts colour names or #RRGGBB
            // strings.
            Color prismcolor =  (Color)new WebColorConverter().ConvertFromString(s["color"]);
            SetObjectColor(id7, prismcolor.R, prismcolor.G, prismcolor.B);
            VolumeDiff.SetDiffOption(this, id7, d["桩号"], "路基", false);

        }
    }
}
