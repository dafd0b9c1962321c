/*
 * Turns a list of points into a flat strip mesh that follows them. Each point gets two vertices on
 * either side of it in the XY plane, consecutive pairs are joined by two triangles, and the V
 * coordinate runs from 1 at the first point towards 0. The plain Create offsets each point
 * perpendicular to its segment by half the width. The interpolated overloads all funnel into one
 * private Create, which mitres corners and can measure V by path length, close the strip into a
 * sloped loop, or prepend an arrow tip.
 */
using UnityEngine;
using System.Collections.Generic;

// Route用メッシュ生成
public class RouteMeshCreater : MonoBehaviour {
    #region inspector
    // ポイント表示
    [SerializeField]
    private bool        debug_point = false;
    [SerializeField]
    private GameObject  debug_obj = null;
    #endregion

    #region prop
    // 直角のラジアン値
    private float   rad_90 = Mathf.PI / 2;
    // 180度のラジアン値
    private float   rad_180 = Mathf.PI;
    // 360度のラジアン値
    private float   rad_360 = Mathf.PI * 2;
    #endregion

    #region method public

    // 全て直線に結ばれた場合のメッシュを生成する
    public Mesh Create( List<Vector3> points, float width ) {
        // width becomes the half-width, the distance of each side vertex from its point. At least
        // two points are needed, since points[1] is read.
        width = width / 2;
        int line_count = points.Count;
        // ライン数分横方向は2つ頂点がある
        int vertex_count = line_count * 2;
        // 配列を生成
        Vector3[] vertices = new Vector3[vertex_count];
        Vector2[] vertices_UV = new Vector2[vertices.Length];

        // 直線で結んでいるとき
        // 原点
        Vector3 before_point = Vector3.zero;
        Vector3 current_point = points[0];

        // ポイントの方向ベクトルから直角方向取得
        Vector3 length = ( points[1] - current_point ).normalized;
        // The first point follows the first segment. TwistVector by π/2 turns the direction
        // (1,0,0) into (0,1,0), and a further π turn gives (0,-1,0). With width 2 and the point at
        // the origin, vertices 0 and 1 land at (0,1,0) and (0,-1,0).
        Vector3 angle90 = TwistVector( length, rad_90 );
        Vector3 angle180 = TwistVector( angle90, rad_180 );

        // 表点
		vertices[0] = current_point + angle90 * width;
		vertices_UV [0] = new Vector2( 0, 1 );
        // 裏点
		vertices[1] = current_point + angle180 * width;
		vertices_UV [1] = new Vector2( 1, 1 );

        // Later segments take their direction from the previous point to the current one, the
        // same as the first segment's direction, so the two sides stay on the same side.
        for ( int index = 1; index < line_count; index++ ) {
            before_point = current_point;
            current_point = points[index];

            // ポイントの方向ベクトルから直角方向取得
            length = ( current_point - before_point ).normalized;
            angle90 = TwistVector( length, rad_90 );
            angle180 = TwistVector( angle90, rad_180 );

            // 表点
			vertices[index * 2] = current_point + angle90 * width;
			// V drops by 1/line_count per point, so with 4 points the pairs get V values of 1,
			// 0.75, 0.5 and 0.25; the last pair never reaches 0.
			vertices_UV [index * 2] = new Vector2( 0, 1 - ( 1.0f / line_count * index ) );
            // 裏点
			vertices[index * 2 + 1] = current_point + angle180 * width;
			vertices_UV [index * 2 + 1] = new Vector2( 1, 1 - ( 1.0f / line_count * index ) );
        }

        // Vertices 2k and 2k+1 belong to point k, which is the layout CreateLineIndices expects.
        int[] indices = CreateLineIndices( line_count, false );
        return CreateMesh( vertices, vertices_UV, indices );
    }

    // 補間付きのメッシュを生成する
    public Mesh Create( List<Vector3> points, float width, bool interpolation, float distance ) {
        return Create( points, width, interpolation, distance, false, 0, 0 );
    }
    public Mesh Create( List<Vector3> points, float width, bool interpolation, float distance, float spearhead ) {
        return Create( points, width, interpolation, distance, false, spearhead, 0 );
    }
    public Mesh Create( List<Vector3> points, float width, bool interpolation, bool square ) {
        return Create( points, width, interpolation, 0, square, 0, 0 );
    }
    public Mesh Create( List<Vector3> points, float width, bool interpolation, bool square, float slope ) {
        return Create( points, width, interpolation, 0, square, 0, slope );
    }
    /// <summary>
    /// Shared worker for the interpolated overloads. square and spearhead are handled in an
    /// either-or branch, so when square is set the spearhead is ignored.
    /// </summary>
    private Mesh Create( List<Vector3> points, float width, bool interpolation, float distance,
                         bool square, float spearhead, float slope ) {
        if ( !interpolation ) {
            // 補間なし
            return Create( points, width );
        }
        // Half-width, as in the plain Create.
        width = width / 2;
        int line_count = points.Count;
        // ライン数分横方向は2つ頂点がある
        int vertex_count = line_count * 2;
        // 配列を生成
        Vector3[] vertices = new Vector3[vertex_count];
        Vector2[] vertices_UV = new Vector2[vertices.Length];

        // 矢じりの位置オフセット
        int offset = 0;

        // 直線で結んでいるとき
        // 原点
        Vector3 before_point = points[0];
        // 前情報のポイント
        Vector3 before_point2 = before_point;
        Vector3 current_point = points[1];
        
        // Slopeの向き:右上がり、右下がり
        bool is_down_right = false;

        if ( square ) {
            // 右上がり、右下がりを判定
            Vector3 point0 = points[line_count/3] - before_point;
            Vector3 point1 = points[line_count*2/3] - before_point;
            Vector3 cross = Vector3.Cross( point0, point1 );
            if ( cross.z < 0 ) {
                slope = -slope;
                is_down_right = true;
            }
        } else if ( spearhead > 0 ) {
            // 矢じりの配列を拡張
            vertices = new Vector3[vertex_count + 1];
            vertices_UV = new Vector2[vertices.Length];

            Vector3 delta = current_point - before_point;
            Vector3 dir = TwistVector( delta.normalized, rad_180 );
            // 密集すると矢じりが歪むからy軸方向に少しはみ出す
            vertices[0] = before_point + dir * spearhead;
            vertices_UV [0] = new Vector2( 0.5f, 1.2f );

            // オフセットを設定
            offset = 1;
        }

        // ポイントの方向ベクトルから直角方向取得
        float radian = GetRadian( before_point, current_point );
        
        // 方向ベクトル
        Vector3 length = Vector3.zero;

        // 直角方向ベクトル
        Vector3 angle90 = Vector3.zero;
        // 直角方向の反転ベクトル
        Vector3 angle180 = Vector3.zero;

        // 距離蓄積
        float length_accu = 0;
        // Each pass places the pair for points[index] from the previous segment's angle (radian)
        // and the next segment's angle (radian2); the last point is handled after the loop. On the
        // first pass both angles come from the first segment, so the first pair is a plain
        // perpendicular.
        for ( int index = 0; index < line_count - 1; index++ ) {
            // 前情報の更新
            before_point2 = before_point;
            // length_accu becomes the path length from points[0] to points[index]: on the first
            // pass both ends are points[0] and add 0, and later passes add the segment just
            // passed.
            before_point = points[index];
            current_point = points[index + 1];

            // 距離の蓄積
            length_accu = length_accu + Mathf.Abs( Vector3.Distance( before_point, before_point2 ) );

            // 次の線分との角度を取得
            float radian2 = GetRadian( before_point, current_point );
            // 直角方向への角度
            float angle_radian = ( rad_180 - radian2 + radian ) / 2;
            // マイナス値だった場合は2PIにプラスしておく ( -0 ～ -180 のとき計算前かと同じ角度になる)
            if( angle_radian < 0 ) {
                // The mitre angle is (π − turn)/2: a straight run gives π/2, and a 90° left turn
                // from angle 0 to π/2 gives π/4. Negatives are moved up by 2π. Dividing the
                // half-width by its sine stretches corner vertices so the strip keeps its width,
                // about 1.41 times at that turn.
                angle_radian = angle_radian + rad_360;
            }

            // 頂点の座標計算
            float weight = width / Mathf.Sin( angle_radian );
            // The next segment's angle becomes the previous angle for the following point.
            radian = radian2;
            // debug
            DebugSetPoint( before_point );

            // 方向ベクトル
            length = ( current_point - before_point ).normalized;
            // 直角方向ベクトル
            angle90 = TwistVector( length, angle_radian );
            // 直角方向の反転ベクトル
            angle180 = TwistVector( angle90, rad_180 );

            // 切り替えし点より小さかった場合は左右を逆転
            if ( angle_radian < rad_180 ) { 
                // The slope goes into z of the offset vectors, so after scaling by weight one side
                // rises by slope·weight and the other falls; the sides swap once the mitre angle
                // reaches π.
                angle90.z = slope;
                angle180.z = -slope;
            } else {
                angle90.z = -slope;
                angle180.z = slope;
            }

			// Unlike the plain Create, the even vertex takes the angle180 side and the odd one the
			// angle90 side.
			vertices [ offset + index * 2] = before_point + angle180 * weight;
			vertices [ offset + index * 2 + 1] = before_point + angle90 * weight;

            float v = 0;
            // Without a distance, V steps by 1/line_count per point. With one, V grows by 1 per
            // distance units of path, so with distance 2 a point 5 units along gets 1 − 2.5 =
            // −1.5.
            if ( distance <= 0 ) {
                v = 1.0f / line_count * index;
            } else {
                // 距離から計算する
                v = length_accu / distance;
            }

            if ( is_down_right ) {
                // 右下がり
                vertices_UV [ offset + index*2 ] = new Vector2( 1, 1 - v );
                vertices_UV [ offset + index*2 + 1 ] = new Vector2( 0, 1 - v );
            } else {
                vertices_UV [ offset + index*2 ] = new Vector2( 0, 1 - v );
                vertices_UV [ offset + index*2 + 1 ] = new Vector2( 1, 1 - v );
            }
        }

        // 最後の方向ベクトルから直角方向取得
        before_point2 = before_point;
        // After the loop current_point was already the last point, so before_point and
        // current_point now both hold it, and before_point2 holds the second-last point.
        before_point = current_point;
        current_point = points[ points.Count - 1 ];

        if ( !square ) {
            // 最後の角度
            // 向きの取得
            // debug
            DebugSetPoint( current_point );
            // Open strips end with a plain perpendicular to the last segment at half-width, with
            // no mitre, filling the last two array slots.
            length = ( current_point - before_point2 ).normalized;
            angle90 = TwistVector( length, rad_90 );
            angle180 = TwistVector( angle90, rad_180 );
            angle90.z = slope;
            angle180.z = -slope;

			vertices [vertices.Length - 2] = current_point + angle180 * width;
			vertices [vertices.Length - 1] = current_point + angle90 * width;
        } else {
            // 最初の角度
            Vector3 next_point = points[1];

            // debug
            DebugSetPoint( current_point );
            
            // 次の線分との角度を取得
            float radian2 = GetRadian( current_point, next_point );
            // 直角方向への角度
            float angle_radian = ( rad_180 - radian2 + radian ) / 2;
            // マイナス値だった場合は2PIにプラスしておく ( -0 ～ -180 のとき計算前かと同じ角度になる)
            if( angle_radian < 0 ) {
                angle_radian = angle_radian + rad_360;
            }

            // 頂点の座標計算
            float weight = width / Mathf.Sin( angle_radian );

            // 方向ベクトル
            length = ( next_point - current_point ).normalized;
            // 直角方向ベクトル
            angle90 = TwistVector( length, angle_radian );
            // 直角方向の反転ベクトル
            angle180 = TwistVector( angle90, rad_180 );

            // 切り替えし点より小さかった場合は左右を逆転
            if ( angle_radian < rad_180 ) {
                angle90.z = slope;
                angle180.z = -slope;
            } else {
                angle90.z = -slope;
                angle180.z = slope;
            }
            
            // In loop mode the last point is mitred against the segment towards points[1], as if
            // the strip continued from its start. The same two positions are then copied into the
            // first pair so the ends meet.
            vertices [vertices.Length - 2] = current_point + angle180 * weight;
            vertices [vertices.Length - 1] = current_point + angle90 * weight;

            // 最初のポイントも更新
            vertices [0] = vertices [vertices.Length - 2];
            vertices [1] = vertices [vertices.Length - 1];
        }

        // The last pair gets V 0 whichever V mode was used for the other pairs.
        if ( is_down_right ) {
            // 右下がり
            vertices_UV [ vertices_UV.Length - 2 ] = new Vector2( 1, 0 );
            vertices_UV [ vertices_UV.Length - 1 ] = new Vector2( 0, 0 );
        } else {
            vertices_UV [ vertices_UV.Length - 2 ] = new Vector2( 0, 0 );
            vertices_UV [ vertices_UV.Length - 1 ] = new Vector2( 1, 0 );
        }

        // The arrow tip's triangle is added only in the same case that created the tip vertex.
        int[] indices = CreateLineIndices( line_count, !square && spearhead > 0 );
        return CreateMesh( vertices, vertices_UV, indices );
    }

    #endregion

    #region method private
    // 2点間の角度を取得
    public float GetRadian( Vector3 basis_pos, Vector3 target_pos ){
        // Returns the direction angle from basis to target in the XY plane, between −π and π; from
        // (0,0) to (0,1) it is π/2.
        return Mathf.Atan2( target_pos.y - basis_pos.y, target_pos.x - basis_pos.x );
    }
    // 方向ベクトルを回転させる
    private Vector3 TwistVector( Vector3 target, float to_radian ) {
        // Counter-clockwise rotation of x and y by to_radian with z kept; a π turn simply negates
        // x and y.
        return new Vector3( ( target.x * Mathf.Cos( to_radian ) ) - ( target.y * Mathf.Sin( to_radian ) ),
                            ( target.x * Mathf.Sin( to_radian ) ) + ( target.y * Mathf.Cos( to_radian ) ),
                            target.z );
    }
    // 線を引くためのIndexを生成する
    private int[] CreateLineIndices( int line_count, bool spear ) {
        // Each of the line_count − 1 segments is a quad made of two triangles, six indices; with 4
        // points that is 18 indices, plus 3 for an arrow tip.
        int vertex_count = ( line_count - 1 ) * 2;
        // 面三角形を6で生成できる
        int indices_count = ( vertex_count * 3 );
        // 配列を生成
        int[] indices = new int[indices_count];

        int offset = 0;
        int reverse = 0;
        if ( spear ) {
            // Offsetして開始位置を初期化
            offset = 3;
            indices = new int[indices_count + offset];

            // 最初の三角形を設定
            reverse = 1;
            // The tip triangle joins vertex 0 to the first pair, vertices 1 and 2, and reverse
            // shifts every later vertex number by one to skip the tip.
            indices[0] = 0;
            indices[1] = 2;
            indices[2] = 1;
        }

        for ( int index = 0; index < line_count - 1; index++ )
		{
			int basis_index = ( index ) * 6 + offset;
			int vertex_num = ( index ) * 2 + reverse;
            int i = 0;
            // Each segment joins the pair at vertex_num and vertex_num+1 to the next pair; with no
            // tip, segment 0 gives the triangles (1,2,0) and (1,3,2).
            indices[ basis_index + i++ ] = vertex_num + 1;
            indices[ basis_index + i++ ] = vertex_num + 2;
            indices[ basis_index + i++ ] = vertex_num;
			indices [basis_index + i++] = vertex_num + 1;
			indices [basis_index + i++] = vertex_num + 3;
			indices [basis_index + i++] = vertex_num + 2;
		}

        return indices;
    }

    private Mesh CreateMesh( Vector3[] vertices, Vector2[] UV, int[] indices ) {
        Mesh mesh = new Mesh();
        // Vertices are set before the indices because SetIndices checks indices against the
        // current vertex count; normals and bounds are then computed from the finished triangles.
        mesh.vertices = vertices;
        mesh.uv = UV;
        mesh.name = "route_mesh";

        mesh.SetIndices(indices, MeshTopology.Triangles, 0);
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        return mesh;
    }

    private void DebugSetPoint( Vector3 points ) {
        // Markers are spawned only when debug_point is on and a prefab is set; each call adds a
        // child at the given local position, and nothing here removes them.
        if ( debug_obj == null || !debug_point ) {
            // デバッグ用オブジェクトが設定されていない場合は無視する
            return;
        }
        
        GameObject obj = Instantiate( debug_obj ) as GameObject;
        obj.transform.parent = this.transform;

        // 座標変更
        obj.transform.localPosition = points;
    }
    #endregion
}
