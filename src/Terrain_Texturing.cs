/*
 * Builds a per-point blend of terrain texture layers from each point's height and slope, then
 * hands layer colours and bump maps to shaders as globals. TTexture holds one layer's settings,
 * and GenerateTexture reads a list of them in layer order. It registers their textures as splat
 * prototypes, fills a weight array layer by layer so that later layers fade earlier ones, binds
 * the shader globals and finally writes the weights back to the active terrain. The list order is
 * the layer order, and the list must hold at least as many entries as the terrain has alphamap
 * layers.
 */
using UnityEngine;
using System.Collections.Generic;



public class TTexture{
	public Texture2D texture {get;set;}
	public Color color {get;set;}
	public bool enableGrass {get;set;}
	public Texture2D bumpmap {get;set;}
	public bool useBump {get;set;}
	public Vector2 tilesize {get;set;}
	/// <summary>
	/// Values other than 0 and 1 leave the layer's weight at zero and do not fade earlier layers.
	/// </summary>
	public int index {get;set;}//0 - height, 1 - angle
	public AnimationCurve heightCurve {get;set;}
	public AnimationCurve angleCurve {get;set;}
	public TTexture() {}
}

public class TerrainTexturing
{
	public static void GenerateTexture( List<TTexture> textures
										)
	{
		// Works on Terrain.activeTerrain only, so a terrain must be active when this runs.
		Terrain terrain = Terrain.activeTerrain;
		TerrainData terrainData = terrain.terrainData;
		
		//passing terrain data to shader
		SplatPrototype[] prototypes = new SplatPrototype[textures.Count];
		for(int i = 0; i < textures.Count; i++)
			prototypes[i] = new SplatPrototype{texture = textures[i].texture, tileSize = textures[i].tilesize};
		// Assigning the prototypes before the map is allocated makes alphamapLayers below match
		// the list length.
		terrainData.splatPrototypes = prototypes;
		
	
		//generating the alphamap
		float[,,] map = new float[terrainData.alphamapWidth, terrainData.alphamapHeight, terrainData.alphamapLayers];
		float height = terrainData.size.y;
		
		for(float x = 0.0f; x < terrainData.alphamapHeight; x ++)
		{
			for(float z = 0.0f; z < terrainData.alphamapWidth; z++)
			{
				float heightPoint = terrainData.GetHeight((int)x, (int)z); //getting height from the height map
				float heightPointNormalized = heightPoint/height; //normalizing it for the animation curve
				
				//calculating the angles
				float normX = x / terrainData.heightmapWidth;
				float normY = z / terrainData.heightmapHeight;
						
				float steepness = terrainData.GetSteepness(normX, normY);
				// Steepness comes in degrees, so dividing by 90 maps flat ground to 0 and a
				// vertical face to 1 for the angle curve.
				float angle = steepness/90.0f;
				
				//looping the layers and assigning the alpha values
				for(int i = 0; i < terrainData.alphamapLayers; i++)
				{
					int index = textures[i].index;
					switch(index)
					{
						case 0: //height
							// A later layer fades every earlier one by multiplying it by one minus
							// its own weight. With layer 0 at 1.0 and layer 1 evaluated to 0.3,
							// layer 0 drops to 0.7, so the pair still sums to 1. Layer 0 has
							// nothing before it, so it just takes its curve value.
							if( i != 0 )
							{
								map[(int)z, (int)x, i] = textures[i].heightCurve.Evaluate(heightPointNormalized);
								
								//assigning 1 means that all the previous layers must have the value zero because adding the values must equal to 1
								for(int j = 0; j < i; j++)
									map[(int)z, (int)x, j] *= ((map[(int)z, (int)x, i] - 1.0f) / -1.0f);
							}
							else
							{
								map[(int)z, (int)x, i] = textures[i].heightCurve.Evaluate(heightPointNormalized);
							}
							break;
						case 1: //angle
							map[(int)z, (int)x, i] = textures[i].angleCurve.Evaluate(angle);
							//assigning 1 means that all the previous layers must have the value zero
							for(int j = 0; j < i; j++)
								map[(int)z, (int)x, j] *= ((map[(int)z, (int)x, i] - 1.0f) / -1.0f);
							break;
						default:
							break;
					}
				
					//clamping the value to 1
					if(map[(int)z, (int)x, i] > 1.0f)
						map[(int)z, (int)x, i] = 1.0f;
				}
			}
		}
		
		//passing it to shader
		for(int i = 0; i < terrainData.alphamapLayers; i++)
		{
			Shader.SetGlobalColor("_Color"+i, textures[i].color);
			
			//bump
			if(textures[i].useBump)
			{
				if(textures[i].bumpmap != null)
				{
					Shader.SetGlobalTexture("_Bump"+i, textures[i].bumpmap);
				}
				else
				{
					// With no bump map, a blank texture the size of the alphamap is bound so the
					// _BumpN global is still set for every layer.
					Texture2D bumpmap = new Texture2D(terrainData.alphamapWidth, terrainData.alphamapHeight);
					Shader.SetGlobalTexture("_Bump"+i, bumpmap);
				}
			}
			else
			{
				Texture2D bumpmap = new Texture2D(terrainData.alphamapWidth, terrainData.alphamapHeight);
				Shader.SetGlobalTexture("_Bump"+i, bumpmap);
			}
		}
		
		//filling the terrain with the calculations
		terrainData.SetAlphamaps(0, 0, map);
	}
}
