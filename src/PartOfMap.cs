using UnityEngine;

public class PartOfMap : MonoBehaviour
{
    public int iPart; // номер части карты 
    public GameObject mapa; // перм объект карты
    public GameObject partmapa; // собираемый объект
    public AudioSource coin;
    float t, vy;

    void Awake()
    {
        vy = transform.position.y;
    }

    void Update()
    {
        t += Time.deltaTime;
        transform.position = new Vector3(transform.position.x,
                                vy + Mathf.Sin(t * 7) * 0.15f, transform.position.z);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag("Player"))
        {
            coin.Play(); // Звук сбора карты
            mapa.SetActive(true); // Включение объекта перм карта
            PlayerPrefs.SetInt("Mapa" + iPart.ToString(), 1); // Сохранение где собираемый Объект карта
            partmapa.SetActive(false); // Отключение собираемого объекта
            Destroy(gameObject); // Уничтожение контролящего сборку объекта
        }
    }
}
