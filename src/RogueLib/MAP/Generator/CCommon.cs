/*
 * Geometry helpers for a grid map generator. CRECT holds a room rectangle with inclusive far edges
 * (dx, dy) and a center, and tests overlap against other rooms or corridor segments. HALLWAY
 * stores a corridor between two room ids as an ordered path of up to eight CPOINT corners.
 * CCONNECTION records, per room, four direction slots for neighbours and corridors. A CRECT must
 * go through setRect before its edges and center are valid, because the collision tests and side
 * getters read dx, dy, cx and cy. A HALLWAY is filled by createLine or createLtype, may then be
 * reshaped into an eight-point jog by createSlider, whose middle segment moveSlider shifts; these
 * methods change and return the same instance, so calls chain.
 */
namespace RogueLib.MAP.Generator {
  using System;
  using System.Linq;
  using System.Text;
  using UnityEngine;

  // 矩形情報
  internal class CRECT {
    /// <summary>
    /// x, y is the top-left cell, w, h the size, dx, dy the inclusive far edge and cx, cy the
    /// center; setRect keeps all eight consistent, while CheckSize changes only x, y, w and h.
    /// </summary>
    public int x;
    public int y;
    public int w;
    public int h;
    public int dx;
    public int dy;
    public int cx;
    public int cy;

    public CRECT() {
    }

    /// <summary>
    /// Plain field-by-field copy of the eight ints, so the new rectangle can be moved without
    /// changing _rect.
    /// </summary>
    public CRECT(CRECT _rect) {
      this.x = _rect.x;
      this.y = _rect.y;
      this.w = _rect.w;
      this.h = _rect.h;
      this.dx = _rect.dx;
      this.dy = _rect.dy;
      this.cx = _rect.cx;
      this.cy = _rect.cy;
    }

    // 矩形情報より、衝突チェック
    public bool isCollision(CRECT rectArea) {

      // Each side of rectArea is grown by 4 before an overlap test on inclusive edges, so rooms
      // need at least three empty cells between them. With this.dx = 9, a room starting at x = 13
      // gives 9 < 9, false, so no collision; one starting at x = 12 gives 8 < 9, so it collides.
      if (this.x < (rectArea.dx + 4) &&
      rectArea.x - 4 < this.dx &&
      this.y < (rectArea.dy + 4) &&
      rectArea.y - 4 < this.dy) {
        return true;
      }

      return false;
    }

    // 通路単位で衝突チェックを行う
    public bool isCollision(CPOINT p, CPOINT q) {

      // Builds the bounding box of the segment p to q, whichever end comes first.
      CRECT rectArea = new CRECT();
      rectArea.x = Math.Min(p.x, q.x);
      rectArea.y = Math.Min(p.y, q.y);
      rectArea.dx = Math.Max(p.x, q.x);
      rectArea.dy = Math.Max(p.y, q.y);

      // A vertical segment is widened by one cell left and right, otherwise a horizontal one by
      // one cell up and down; when p equals q only x is widened.
      if (rectArea.x == rectArea.dx) {
        rectArea.x -= 1;
        rectArea.dx += 1;
      }
      else if (rectArea.y == rectArea.dy) {
        rectArea.y -= 1;
        rectArea.dy += 1;
      }
      // The widened box gets one more cell of margin. A vertical corridor at x = 5 covers 4..6, so
      // a room with dx = 3 tests 3 < 3, false, and passes with one empty column between; a room
      // with dx = 4 collides.
      if (this.x < (rectArea.dx + 1) &&
      rectArea.x - 1 < this.dx &&
      this.y < (rectArea.dy + 1) &&
      rectArea.y - 1 < this.dy) {
        return true;
      }

      return false;
    }

    public CRECT setRect(CPOINT point, int _w, int _h) {
      return this.setRect(point.x, point.y, _w, _h);
    }
    public CRECT setRect(int _x, int _y, int _w, int _h) {
      this.x = _x;
      this.y = _y;
      this.w = _w;
      this.h = _h;
      // Far edges are inclusive and the center rounds toward the far side. For x = 2, w = 5: dx =
      // 6, cx = 4; for w = 4: dx = 5, cx = 4.
      this.dx = this.x + this.w - 1;
      this.dy = this.y + this.h - 1;
      this.cx = this.x + this.w / 2;
      this.cy = this.y + this.h / 2;
      return this;
    }

    // 上下左右の面と中央を取得
    public CPOINT getNorthSide() {
      return new CPOINT(this.cx, this.y);
    }
    public CPOINT getSouthSide() {
      return new CPOINT(this.cx, this.dy);
    }
    public CPOINT getEastSide() {
      return new CPOINT(this.dx, this.cy);
    }
    public CPOINT getWestSide() {
      return new CPOINT(this.x, this.cy);
    }
    public CRECT moveDifference(CPOINT point) {
      return this.moveDifference(point.x, point.y);
    }
    /// <summary>
    /// Shifts the position, far edge and center together; w and h stay as they are.
    /// </summary>
    public CRECT moveDifference(int _x, int _y) {
      this.x += _x;
      this.y += _y;
      this.dx += _x;
      this.dy += _y;
      this.cx += _x;
      this.cy += _y;
      return this;
    }
    // 横方向に移動
    public CRECT moveHorizontal(int _x) {
      this.x += _x;
      this.dx += _x;
      this.cx += _x;
      return this;
    }
    // 縦方向に移動
    public CRECT moveVertical(int _y) {
      this.y += _y;
      this.dy += _y;
      this.cy += _y;
      return this;
    }

    // 方向に移動
    public CRECT moveDirection(int _direction) {
      // Any value other than NORTH, SOUTH or EAST, including an unknown one, moves one cell west.
      if (_direction == (int)DIRECTION.NORTH) {
        this.moveVertical(-1);
      }
      else if (_direction == (int)DIRECTION.SOUTH) {
        this.moveVertical(+1);
      }
      else if (_direction == (int)DIRECTION.EAST) {
        this.moveHorizontal(+1);
      }
      else {
        this.moveHorizontal(-1);
      }
      return this;
    }

    // 生成した矩形情報を更新
    public void CheckSize(int x, int y, int w, int h) {
      // Grows a running bounding area: a zero x or y counts as unset and is replaced, and w and h
      // keep the largest far extent x + w and y + h rather than a width. Starting from zero,
      // CheckSize(3,5,4,2) gives x=3, y=5, w=7, h=7; then CheckSize(1,8,2,2) gives x=1, y=5, w=7,
      // h=10. dx, dy, cx and cy are not updated.
      if (this.x == 0 || x < this.x) {
        this.x = x;
      }
      if (this.y == 0 || y < this.y) {
        this.y = y;
      }

      if (this.w < x + w) {
        this.w = x + w;
      }
      if (this.h < y + h) {
        this.h = y + h;
      }
    }

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      sb.Append("x,y:").Append(this.x).Append(",").Append(this.y)
      .Append(" w,h:").Append(this.w).Append(",").Append(this.h)
      .Append(" dx,dy:").Append(this.dx).Append(",").Append(this.dy)
      .Append(" center:").Append(this.cx).Append(",").Append(this.cy);

      return sb.ToString();
    }
  }

  // 通路情報
  internal class HALLWAY {
    // 通路の座標
    public CPOINT[] point;

    // 通路で繋がれている部屋
    public int[] roomId;

    // 通路のポイント数
    public int pointCount;

    // 通路を曲げる方向
    public int sliceDirection;

    /// <summary>
    /// point has room for eight corners of which only the first pointCount are used; roomId[0] is
    /// the start room and roomId[1] the end room.
    /// </summary>
    public HALLWAY() {
      this.point = new CPOINT[8];
      this.roomId = new int[2];
    }

    // 直線の通路を生成する
    public HALLWAY createLine(int fromRoomId, CPOINT fromPoint, int toRoomId, CPOINT toPoint, int direction) {
      this.roomId[0] = fromRoomId;
      this.roomId[1] = toRoomId;
      this.sliceDirection = direction;
      CPOINT _change0 = new CPOINT();
      CPOINT _change1 = new CPOINT();
      // Both ends step one cell out of their rooms, and the path bends at half the gap. From
      // (10,20) to (14,10): _change0 = (10,15), _change1 = (14,15), giving
      // (10,20),(10,19),(10,15),(14,15),(14,11),(14,10).
      if (direction == (int)DIRECTION.NORTH) {
        _change0.setPoint(fromPoint.x, fromPoint.y - (fromPoint.y - toPoint.y) / 2);
        _change1.setPoint(toPoint.x, _change0.y);

        // When the two bend points compare equal the ends are in line, so the bends are dropped
        // and a straight four-point path is stored.
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(-1);
          this.point[2] = new CPOINT(toPoint).moveVertical(+1);
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(-1);
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = new CPOINT(toPoint).moveVertical(+1);
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }
      else if (direction == (int)DIRECTION.SOUTH) {
        // Same layout as north with the steps reversed: the start steps +1 in y and the end steps
        // -1, back toward the start.
        _change0.setPoint(fromPoint.x, fromPoint.y + (toPoint.y - fromPoint.y) / 2);
        _change1.setPoint(toPoint.x, _change0.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(+1);
          this.point[2] = new CPOINT(toPoint).moveVertical(-1);
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(+1);
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = new CPOINT(toPoint).moveVertical(-1);
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }
      else if (direction == (int)DIRECTION.EAST) {
        // East and west bend at half the horizontal gap; the division truncates toward zero, so an
        // odd gap puts the bend nearer the start.
        _change0.setPoint(fromPoint.x + (toPoint.x - fromPoint.x) / 2, fromPoint.y);
        _change1.setPoint(_change0.x, toPoint.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(+1);
          this.point[2] = new CPOINT(toPoint).moveHorizontal(-1);
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(+1);
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = new CPOINT(toPoint).moveHorizontal(-1);
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }
      else {
        _change0.setPoint(fromPoint.x - (fromPoint.x - toPoint.x) / 2, fromPoint.y);
        _change1.setPoint(_change0.x, toPoint.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);
          this.point[2] = new CPOINT(toPoint).moveHorizontal(+1);
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = new CPOINT(toPoint).moveHorizontal(+1);
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }

      return this;
    }

    // 直線の通路を生成する
    public HALLWAY createLine(int fromRoomId, CPOINT fromPoint, int toRoomId, CPOINT toPoint, int direction, CPOINT fromPoint2, CPOINT toPoint2) {
      // Same shapes as the other overload, but the caller supplies the step-out points fromPoint2
      // and toPoint2, and the midpoint is taken between them instead of between the room points.
      this.roomId[0] = fromRoomId;
      this.roomId[1] = toRoomId;
      this.sliceDirection = direction;
      CPOINT _change0 = new CPOINT();
      CPOINT _change1 = new CPOINT();
      if (direction == (int)DIRECTION.NORTH) {
        _change0.setPoint(fromPoint2.x, fromPoint2.y - (fromPoint2.y - toPoint2.y) / 2);
        _change1.setPoint(toPoint2.x, _change0.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = toPoint2;
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = toPoint2;
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }
      else if (direction == (int)DIRECTION.SOUTH) {
        _change0.setPoint(fromPoint2.x, fromPoint2.y + (toPoint2.y - fromPoint2.y) / 2);
        _change1.setPoint(toPoint2.x, _change0.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = toPoint2;
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = toPoint2;
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }
      else if (direction == (int)DIRECTION.EAST) {
        _change0.setPoint(fromPoint2.x + (toPoint2.x - fromPoint2.x) / 2, fromPoint2.y);
        _change1.setPoint(_change0.x, toPoint2.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = toPoint2;
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = toPoint2;
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }
      else {
        _change0.setPoint(fromPoint2.x - (fromPoint2.x - toPoint2.x) / 2, fromPoint2.y);
        _change1.setPoint(_change0.x, toPoint2.y);
        if (_change0 == _change1) {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = toPoint2;
          this.point[3] = toPoint;

          this.pointCount = 4;
        }
        else {
          this.point[0] = fromPoint;
          this.point[1] = fromPoint2;
          this.point[2] = _change0;
          this.point[3] = _change1;
          this.point[4] = toPoint2;
          this.point[5] = toPoint;

          this.pointCount = 6;
        }
      }

      return this;
    }

    // L字通路を生成する
    public HALLWAY createLtype(int fromRoomId, CPOINT fromPoint, int toRoomId, CPOINT toPoint, int fromDirection, int toDirection) {
      this.roomId[0] = fromRoomId;
      this.roomId[1] = toRoomId;

      // Builds a five-point L: start, one step out, the corner, one step out of the end, end.
      // Unlike createLine it does not set sliceDirection.
      if (fromDirection == (int)DIRECTION.NORTH) {
        if (toDirection == (int)DIRECTION.EAST) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(-1);				// from北点
          this.point[3] = new CPOINT(toPoint).moveHorizontal(+1);			// to 東点
          this.point[4] = toPoint;
          // The corner reads point[4], so point[4] has to be set first; it takes the start's x and
          // the end's y. From (10,20) north to an east side at (15,12):
          // (10,20),(10,19),(10,12),(16,12),(15,12).
          this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);							// コーナー

          this.pointCount = 5;
        }
        else if (toDirection == (int)DIRECTION.WEST) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(-1);				// from 北点
          this.point[3] = new CPOINT(toPoint).moveHorizontal(-1);			// to 西点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);							// コーナー

          this.pointCount = 5;
        }
      }
      else if (fromDirection == (int)DIRECTION.SOUTH) {
        if (toDirection == (int)DIRECTION.EAST) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveVertical(+1);			// from 南点
          this.point[3] = new CPOINT(toPoint).moveHorizontal(+1);		// to 東点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);						// コーナー

          this.pointCount = 5;
        }
        else if (toDirection == (int)DIRECTION.WEST) {
          this.point[0] = fromPoint;
          // For SOUTH with WEST, the step-out goes +1 in y and the target step-out -1 in x, so
          // only the target step differs from the other SOUTH case.
          this.point[1] = new CPOINT(fromPoint).moveVertical(+1);			// from 南点
          this.point[3] = new CPOINT(toPoint).moveHorizontal(-1);		// to 西点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);						// コーナー

          this.pointCount = 5;
        }
      }
      else if (fromDirection == (int)DIRECTION.EAST) {
        // When the start is EAST the step out is -1 in x and the corner takes the end's x and the
        // start's y; WEST steps +1.
        if (toDirection == (int)DIRECTION.NORTH) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);				// from 東点
          this.point[3] = new CPOINT(toPoint).moveVertical(+1);			// to 北点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);							// コーナー
          this.pointCount = 5;
        }
        else if (toDirection == (int)DIRECTION.SOUTH) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);			// from 東点
          this.point[3] = new CPOINT(toPoint).moveVertical(-1);		// to 南点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);							// コーナー
          this.pointCount = 5;
        }
      }
      else if (fromDirection == (int)DIRECTION.WEST) {
        if (toDirection == (int)DIRECTION.NORTH) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(+1);				// from 西点
          this.point[3] = new CPOINT(toPoint).moveVertical(+1);			// to 北点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);							// コーナー
          this.pointCount = 5;
        }
        else if (toDirection == (int)DIRECTION.SOUTH) {
          this.point[0] = fromPoint;
          this.point[1] = new CPOINT(fromPoint).moveHorizontal(+1);				// from 西点
          this.point[3] = new CPOINT(toPoint).moveVertical(-1);			// to 南点
          this.point[4] = toPoint;
          this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);							// コーナー
          this.pointCount = 5;
        }
      }
      // A pairing not handled above, such as NORTH with NORTH, leaves point and pointCount
      // unchanged.
      return this;
    }

    // 細い通路に変換する
    public HALLWAY createSlider() {
      // The last two points are saved into slots 6 and 7 first, because the rewrite below
      // overwrites slots 2 to 5.
      if (this.pointCount == 4) {
        this.point[6] = this.point[2];
        this.point[7] = this.point[3];
      }
      else if (this.pointCount == 6) {
        this.point[6] = this.point[4];
        this.point[7] = this.point[5];
      }
      else {
        // Only four- or six-point straight corridors are converted; L corridors (five points) and
        // already converted ones pass through unchanged.
        return this;
      }

      // North trace from (10,20) to (14,10), six points:
      // (10,20),(10,19),(10,18),(10,18),(10,12),(14,12),(14,11),(14,10). Points 3 and 4 form the
      // middle leg that moveSlider shifts sideways.
      this.pointCount = 8;
      if (this.sliceDirection == (int)DIRECTION.NORTH) {
        this.point[3] = new CPOINT(this.point[2]);
        this.point[2] = new CPOINT(this.point[1]).moveVertical(-1);
        this.point[3].y = this.point[2].y;
        this.point[5] = new CPOINT(this.point[6]).moveVertical(+1);
        this.point[4] = new CPOINT(this.point[3].x, this.point[5].y);
      }
      else if (this.sliceDirection == (int)DIRECTION.SOUTH) {
        this.point[3] = new CPOINT(this.point[2]);
        this.point[2] = new CPOINT(this.point[1]).moveVertical(+1);
        this.point[3].y = this.point[2].y;

        this.point[5] = new CPOINT(this.point[6]).moveVertical(-1);
        this.point[4] = new CPOINT(this.point[3].x, this.point[5].y);
      }
      else if (this.sliceDirection == (int)DIRECTION.EAST) {
        // East shapes the middle leg differently from north: point 4 takes point 5's x and point
        // 3's y, so the leg from 3 to 4 runs along the start row and moveSlider shifts it in y.
        this.point[3] = new CPOINT(this.point[2]);
        this.point[2] = new CPOINT(this.point[1]).moveHorizontal(+1);
        this.point[3].x = this.point[2].x;

        this.point[5] = new CPOINT(this.point[6]).moveHorizontal(-1);
        this.point[4] = new CPOINT(this.point[5].x, this.point[3].y);
      }
      else {
        this.point[3] = new CPOINT(this.point[2]);
        this.point[2] = new CPOINT(this.point[1]).moveHorizontal(-1);
        this.point[3].x = this.point[2].x;

        this.point[5] = new CPOINT(this.point[6]).moveHorizontal(+1);
        this.point[4] = new CPOINT(this.point[5].x, this.point[3].y);
      }

      return this;
    }

    // 通路を調整
    public HALLWAY moveSlider(int _v) {

      // Meant for the eight-point path from createSlider: only points 3 and 4 move, so the
      // segments from 2 to 3 and from 4 to 5 stretch. After the north trace, moveSlider(2) gives
      // (12,18) and (12,12). It writes a debug message on each call.
      if (this.sliceDirection == (int)DIRECTION.NORTH || this.sliceDirection == (int)DIRECTION.SOUTH) {
        Debug.Log("move x");
        this.point[3].x += _v;
        this.point[4].x += _v;
      }
      else {
        Debug.Log("move y");
        this.point[3].y += _v;
        this.point[4].y += _v;
      }
      return this;
    }

    // 通路情報を指定の距離分、移動させる
    public HALLWAY moveDifference(CPOINT point) {
      return this.moveDifference(point.x, point.y);
    }
    public HALLWAY moveDifference(int _x, int _y) {
      // Shifts only the first pointCount points, each in place through CPOINT.moveDifference.
      for (int index = 0; index < this.pointCount; index++) {
        this.point[index].moveDifference(_x, _y);
      }
      return this;
    }

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      // One line per used point, prefixed with its index.
      for (int i = 0; i < this.pointCount; i++) {
        sb.AppendFormat("{0} {1}", i, this.point[i].ToString()).AppendLine();
      }

      return sb.ToString();
    }

  }

  // 通路・部屋情報
  internal class CCONNECTION {

    // 部屋ID
    public int roomNo;

    // 接続情報
    public CPOINT position = new CPOINT();

    // 方向情報
    public int[] direction = new int[]{-1, -1, -1, -1};

    // 方向先の部屋の情報
    public int[] exdirection = new int[]{-1, -1, -1, -1};

    // 通路IDをセット
    public int[] hallwayDirection = new int[]{-1, -1, -1, -1};

    public CCONNECTION() {
    }

    public bool isRoom(int _roomNo) {
      return this.roomNo == _roomNo;
    }
    public bool isPosition(CPOINT _position) {
      return this.position == _position;
    }

    /// <summary>
    /// A slot counts as used when either the direction or the exdirection entry is set; -1 marks an
    /// empty slot, and _direction must be 0 to 3 to fit the arrays.
    /// </summary>
    public bool isAnyDirection(int _direction) {
      return this.direction[_direction] != -1 || this.exdirection[_direction] != -1;
    }

    // 方向情報をリセットする
    public void resetDirection(int _direction) {
      // Clears one slot in all three arrays together, so they stay in step.
      this.direction[_direction] = -1;
      this.exdirection[_direction] = -1;
      this.hallwayDirection[_direction] = -1;
    }

    public override string ToString() {
      StringBuilder sb = new StringBuilder();
      // Each array is printed as four characters, in slot order, with x for an empty (-1) slot.
      sb.Append("roomNo:").Append(this.roomNo)
        .Append(" pos:").Append(this.position.x).Append(",").Append(this.position.y).AppendLine()
        .Append(" dir:")
        .Append(this.direction[0] == -1 ? "x" : this.direction[0].ToString())
        .Append(this.direction[1] == -1 ? "x" : this.direction[1].ToString())
        .Append(this.direction[2] == -1 ? "x" : this.direction[2].ToString())
        .Append(this.direction[3] == -1 ? "x" : this.direction[3].ToString()).AppendLine()

        .Append("Hdir:")
        .Append(this.hallwayDirection[0] == -1 ? "x" : this.hallwayDirection[0].ToString())
        .Append(this.hallwayDirection[1] == -1 ? "x" : this.hallwayDirection[1].ToString())
        .Append(this.hallwayDirection[2] == -1 ? "x" : this.hallwayDirection[2].ToString())
        .Append(this.hallwayDirection[3] == -1 ? "x" : this.hallwayDirection[3].ToString()).AppendLine()

        .Append("Edir:")
        .Append(this.exdirection[0] == -1 ? "x" : this.exdirection[0].ToString())
        .Append(this.exdirection[1] == -1 ? "x" : this.exdirection[1].ToString())
        .Append(this.exdirection[2] == -1 ? "x" : this.exdirection[2].ToString())
        .Append(this.exdirection[3] == -1 ? "x" : this.exdirection[3].ToString()).AppendLine();

      return sb.ToString();
    }
  }
}
