/*
 * Computes both member positions of a TkBarraTwin for this class's layout, setting both Inverte1
 * and Inverte2 whenever a rotation case applies. CalcPosition wraps DoCalcPosition, which requires
 * IsCantoneira. It derives two plane offsets and two depth offsets, one pair from ly and one from
 * lx. It then fixes each member's rotation and sides from the twin's rotation pair and the
 * verticality of its geometry. A failed IsCantoneira shows a localized message instead.
 */
using System.Text;
using DorviNia;
using TkLanguages;

namespace TkClasses {
  class TwinPositionX1 : TwinPosition {
    private TwinPositionX1(TkBarraTwin twin) : base(twin) { }

    public static void CalcPosition(TkBarraTwin twin,
            out TkPosition position1, out TkPosition position2,
            out bool Inverte1, out bool Inverte2) {
      // Outputs are assigned on every path, since DoCalcPosition defaults them first.
      TwinPositionX1 twinp = new TwinPositionX1(twin);
      twinp.DoCalcPosition(out position1, out position2, out Inverte1, out Inverte2);
    }

    private void DoCalcPosition(out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2) {
      // These defaults are returned unchanged if IsCantoneira fails or no rotation case matches.
      position1 = new TkPosition();
      position2 = new TkPosition();
      Inverte1 = false;
      Inverte2 = false;
      
      // precisa ser Cantonera
      double lx, ly;
      if (twin.IsCantoneira(out lx, out ly)) {
        // pcLx adds ly and pcl2x adds lx, each with half the spacing and negated on the Left. In
        // the Middle both equal DeslocPlane, and any other plane value leaves both 0.
        double pcLx = 0, pcl2x = 0;
        switch (twin.Position.Plano) {
          case TkPosition.eTkVigaPlane.Middle: pcLx = twin.Position.DeslocPlane;    pcl2x = twin.Position.DeslocPlane;         break;
          case TkPosition.eTkVigaPlane.Right:  pcLx = twin.Position.DeslocPlane + ly + twin.Distancia/2;  pcl2x = twin.Position.DeslocPlane + lx + twin.Distancia/2;  break;
          case TkPosition.eTkVigaPlane.Left:   pcLx = -twin.Position.DeslocPlane - ly - twin.Distancia/2; pcl2x = -twin.Position.DeslocPlane - lx - twin.Distancia/2; break;
        }
        // Depth pair built the same way: with DeslocDepth 5, ly 40, lx 60 and Distancia 10 on
        // Front, pcLy is 50 and pcl2y is 70.
        double pcLy = 0, pcl2y = 0;
        switch (twin.Position.Depth) {
          case TkPosition.eTkVigaDepth.Middle: pcLy = twin.Position.DeslocDepth; pcl2y = twin.Position.DeslocDepth; break;
          case TkPosition.eTkVigaDepth.Front:  pcLy = twin.Position.DeslocDepth + ly + twin.Distancia/2; pcl2y = twin.Position.DeslocDepth + lx + twin.Distancia/2; break;
          case TkPosition.eTkVigaDepth.Behind: pcLy = -twin.Position.DeslocDepth - ly - twin.Distancia/2; pcl2y = -twin.Position.DeslocDepth - lx - twin.Distancia/2; break;
        }

        switch (twin.Position.Rotacao) {
          // Top and Below give the same result. Position1 takes -pcLx and pcl2y, position2 takes
          // pcLx and -pcl2y, each plus Distancia/2; with pcl2y 70 and Distancia 10, the depths are
          // 75 and -65. Verticality only swaps which member gets Top/Right/Front and which gets
          // Below/Left/Behind.
          case TkPosition.eTkRotation.Top:
          case TkPosition.eTkRotation.Below:
            if (twin.Geometry.IsVertical()) {
              position1.SetRotacao(TkPosition.eTkRotation.Top);
              position1.SetPlano(TkPosition.eTkVigaPlane.Right, -pcLx + twin.Distancia/2);
              position1.SetDepth(TkPosition.eTkVigaDepth.Front, pcl2y + twin.Distancia/2);
              position2.SetRotacao(TkPosition.eTkRotation.Below);
              position2.SetPlano(TkPosition.eTkVigaPlane.Left,  pcLx + twin.Distancia/2);
              position2.SetDepth(TkPosition.eTkVigaDepth.Behind, -pcl2y + twin.Distancia/2);
            } else {
              position1.SetRotacao(TkPosition.eTkRotation.Below);
              position1.SetPlano(TkPosition.eTkVigaPlane.Left, -pcLx + twin.Distancia/2);
              position1.SetDepth(TkPosition.eTkVigaDepth.Behind, pcl2y + twin.Distancia/2);
              position2.SetRotacao(TkPosition.eTkRotation.Top);
              position2.SetPlano(TkPosition.eTkVigaPlane.Right,  pcLx + twin.Distancia/2);
              position2.SetDepth(TkPosition.eTkVigaDepth.Front, -pcl2y + twin.Distancia/2);
            }
            Inverte1 = true;
            Inverte2 = true;
            break;
          // Front and Back share a result that uses the other pair. Position1 takes pcl2x and pcLy
          // and position2 takes their negations, each plus Distancia/2. Verticality swaps
          // Back/Right/Behind and Front/Left/Front between the members.
          case TkPosition.eTkRotation.Front:
          case TkPosition.eTkRotation.Back:
            if (twin.Geometry.IsVertical()) {
              position1.SetRotacao(TkPosition.eTkRotation.Back);
              position1.SetPlano(TkPosition.eTkVigaPlane.Right, pcl2x + twin.Distancia/2);
              position1.SetDepth(TkPosition.eTkVigaDepth.Behind, pcLy + twin.Distancia/2);
              position2.SetRotacao(TkPosition.eTkRotation.Front);
              position2.SetPlano(TkPosition.eTkVigaPlane.Left,  -pcl2x + twin.Distancia/2);
              position2.SetDepth(TkPosition.eTkVigaDepth.Front, -pcLy + twin.Distancia/2);
            } else { 
              position1.SetRotacao(TkPosition.eTkRotation.Front);
              position1.SetPlano(TkPosition.eTkVigaPlane.Left, pcl2x + twin.Distancia/2);
              position1.SetDepth(TkPosition.eTkVigaDepth.Front, pcLy + twin.Distancia/2);
              position2.SetRotacao(TkPosition.eTkRotation.Back);
              position2.SetPlano(TkPosition.eTkVigaPlane.Right,  -pcl2x + twin.Distancia/2);
              position2.SetDepth(TkPosition.eTkVigaDepth.Behind, -pcLy + twin.Distancia/2);
            }
            Inverte1 = true;
            Inverte2 = true;
            break;
        }
      } else
        TsShowDialog.Message(cLanguage.GetString("TwinNoCant"));
    }
  }
}
