/*
 * Computes the positions and the Inverte1/Inverte2 flags of the two members of a TkBarraTwin from
 * the twin's own placement. CalcPosition creates a short-lived instance and calls DoCalcPosition.
 * DoCalcPosition derives a signed plane offset and a signed depth offset. It then switches on the
 * twin's rotation and, inside each case, on whether the geometry is vertical, to set rotation,
 * plane and depth on each output. When IsCantoneira fails, a localized message is shown and the
 * defaults are returned.
 */
using System.Text;
using DorviNia;
using TkLanguages;

namespace TkClasses {
  class TwinPositionT2 : TwinPosition {
    private TwinPositionT2(TkBarraTwin twin) : base(twin) { }

    public static void CalcPosition(TkBarraTwin twin, 
            out TkPosition position1, out TkPosition position2,
            out bool Inverte1, out bool Inverte2) {
      // The outputs are assigned on every path, because DoCalcPosition sets defaults before any
      // test.
      TwinPositionT2 twinp = new TwinPositionT2(twin);
      twinp.DoCalcPosition(out position1, out position2, out Inverte1, out Inverte2);
    }

    private void DoCalcPosition(out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2) {
      // These defaults are returned unchanged when IsCantoneira fails or the rotation matches no
      // case: fresh TkPosition objects and both flags false.
      position1 = new TkPosition();
      position2 = new TkPosition();
      Inverte1 = false;
      Inverte2 = false;

      // precisa ser Cantonera
      double lx, ly;
      if (twin.IsCantoneira(out lx, out ly)) {
        // Signed plane offset, read only by the Top and Back cases. DeslocPlane 10, lx 50 and
        // Distancia 8 on the Right give 10+50+4 = 64, and -64 on the Left. Any other plane value
        // leaves 0.
        double pcLx = 0;
        switch (twin.Position.Plano) {
          case TkPosition.eTkVigaPlane.Middle: pcLx = twin.Position.DeslocPlane;                      break;
          case TkPosition.eTkVigaPlane.Right:  pcLx = twin.Position.DeslocPlane + lx + twin.Distancia/2;  break;
          case TkPosition.eTkVigaPlane.Left:   pcLx = -twin.Position.DeslocPlane - lx - twin.Distancia/2; break;
        }

        // Signed depth offset, read only by the Below and Front cases. Front and Behind add ly
        // when the twin's rotation is Top or Back and lx otherwise, plus half the spacing, with
        // Behind negated.
        double pcLy = 0;
        switch (twin.Position.Depth) {
          case TkPosition.eTkVigaDepth.Middle: pcLy = twin.Position.DeslocDepth; break;
          case TkPosition.eTkVigaDepth.Front:
            if (twin.Position.Rotacao == TkPosition.eTkRotation.Top || twin.Position.Rotacao == TkPosition.eTkRotation.Back)
              pcLy = twin.Position.DeslocDepth + ly + twin.Distancia/2;
            else
              pcLy = twin.Position.DeslocDepth + lx + twin.Distancia/2;
            break;
          case TkPosition.eTkVigaDepth.Behind:
            if (twin.Position.Rotacao == TkPosition.eTkRotation.Top || twin.Position.Rotacao == TkPosition.eTkRotation.Back)
              pcLy = -twin.Position.DeslocDepth - ly - twin.Distancia/2;
            else
              pcLy = -twin.Position.DeslocDepth - lx - twin.Distancia/2;
            break;
        }

        switch (twin.Position.Rotacao) {
          // The two members take pcLx and -pcLx, each plus Distancia/2 again: with pcLx 64 and
          // Distancia 8, position1 gets 68 and position2 gets -60. Only Inverte1 is set.
          case TkPosition.eTkRotation.Top:
            //     | L2
            // ----v----      -000-
            // L1        =>      |
            if (twin.Geometry.IsVertical()) {
              // Vertical geometry turns position1 to Back on the Right and moves it to the
              // opposite depth side through SetDepthOposto.
              position1.SetRotacao(TkPosition.eTkRotation.Back);
              position1.SetPlano(TkPosition.eTkVigaPlane.Right, pcLx + twin.Distancia/2);
              position1.SetDepthOposto(twin.Position.Depth, twin.Position.DeslocDepth);
            } else {
              position1.SetRotacao(TkPosition.eTkRotation.Front);
              position1.SetPlano(TkPosition.eTkVigaPlane.Left, pcLx + twin.Distancia/2);
              position1.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            }
            position2.SetRotacao(TkPosition.eTkRotation.Front);
            position2.SetPlano(TkPosition.eTkVigaPlane.Left, -pcLx + twin.Distancia/2);
            position2.SetDepth(twin.Position.Depth, twin.Position.DeslocDepth);
            Inverte1 = true;
            break;

          // Position1 is fixed and position2 varies with verticality; Inverte2 is set, the reverse
          // of the Top case.
          case TkPosition.eTkRotation.Back:
            // L2
            // ---------      |
            //     v       => 000
            // --- L2        |
            position1.SetRotacao(TkPosition.eTkRotation.Back);
            position1.SetPlano  (TkPosition.eTkVigaPlane.Right,    pcLx + twin.Distancia/2);
            position1.SetDepth  (twin.Position.Depth, twin.Position.DeslocDepth);
            if (twin.Geometry.IsVertical()) {
              position2.SetRotacao(TkPosition.eTkRotation.Front);
              position2.SetPlano  (TkPosition.eTkVigaPlane.Left,     -pcLx + twin.Distancia/2);
              position2.SetDepthOposto(twin.Position.Depth, twin.Position.DeslocDepth);
            } else {
              position2.SetRotacao(TkPosition.eTkRotation.Back);
              position2.SetPlano  (TkPosition.eTkVigaPlane.Right,     -pcLx + twin.Distancia/2);
              position2.SetDepth  (twin.Position.Depth, twin.Position.DeslocDepth);
            }
            Inverte2 = true;
            break;

          // Depth drives this case: position1 takes pcLy and position2 takes -pcLy, each plus
          // Distancia/2. Both keep the twin's plane and DeslocPlane, except the non-vertical
          // position1, which SetPlanoOposto moves to the opposite plane side.
          case TkPosition.eTkRotation.Below:
            // 0011 
            if (twin.Geometry.IsVertical()) {
              // V1
              // |   ---- 
              // V   000  V3
              //     |
              position1.SetRotacao(TkPosition.eTkRotation.Below);
              position1.SetPlano  (twin.Position.Plano,           twin.Position.DeslocPlane);
              position1.SetDepth  (TkPosition.eTkVigaDepth.Behind, pcLy+twin.Distancia/2);
            } else {
              // T3
              //      V
              // V2  000 
              // ----  V1
              position1.SetRotacao(TkPosition.eTkRotation.Top);
              position1.SetPlanoOposto(twin.Position.Plano,        twin.Position.DeslocPlane);
              position1.SetDepth  (TkPosition.eTkVigaDepth.Front, pcLy + twin.Distancia/2);
            }
            position2.SetRotacao(TkPosition.eTkRotation.Below);
            position2.SetPlano  (twin.Position.Plano,           twin.Position.DeslocPlane);
            position2.SetDepth  (TkPosition.eTkVigaDepth.Behind, -pcLy + twin.Distancia/2);
            Inverte1 = true;
            break;

          // Same scheme as Below with the roles swapped: position1 is fixed at Top/Front with
          // pcLy, position2 varies with verticality, and Inverte2 is set.
          case TkPosition.eTkRotation.Front:
            // V1
            // |           ----
            // V     =>    000
            // ----        |
            position1.SetRotacao(TkPosition.eTkRotation.Top);
            position1.SetPlano  (twin.Position.Plano,           twin.Position.DeslocPlane);
            position1.SetDepth  (TkPosition.eTkVigaDepth.Front, pcLy+twin.Distancia/2);
            if (twin.Geometry.IsVertical()) {
              position2.SetRotacao(TkPosition.eTkRotation.Top);
              position2.SetPlano  (twin.Position.Plano,           twin.Position.DeslocPlane);
              position2.SetDepth  (TkPosition.eTkVigaDepth.Front, -pcLy+twin.Distancia/2);
            } else {
              position2.SetRotacao(TkPosition.eTkRotation.Below);
              position2.SetPlanoOposto(twin.Position.Plano,        twin.Position.DeslocPlane);
              position2.SetDepth  (TkPosition.eTkVigaDepth.Behind, -pcLy + twin.Distancia/2);
            }
            Inverte2 = true;
            break;
        }
      } else
        TsShowDialog.Message(cLanguage.GetString("TwinNoCant"));
    }
  }
}
